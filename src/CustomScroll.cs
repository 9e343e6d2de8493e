using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on a shop's scroll bar: passes the scroll value to its CustomScrollItems and selects the
/// item at the nearest slot in the shop it belongs to, once at start and on every change.
/// </summary>
[RequireComponent(typeof(Scrollbar))]
public class CustomScroll : MonoBehaviour {

    CustomScrollItem[]  mItems;
    PlayerSelection     mPlayerShop;
    BallSelection       mBallShop;

    void Start () {
        mItems      = GetComponentsInChildren< CustomScrollItem >();
        mPlayerShop = GetComponentInParent< PlayerSelection >();
        mBallShop   = GetComponentInParent< BallSelection >();
        Scrollbar tBar = GetComponent< Scrollbar >();
        tBar.onValueChanged.AddListener( OnScrollValue );
        OnScrollValue( tBar.value );
    }

    public void OnScrollValue( float tValue ) {
        foreach( CustomScrollItem tItem in mItems ) {
            tItem.OnScrollValue( tValue );
        }
        // Example: with 5 items a value of 0.5 is slot 2.
        int tIndex = Mathf.RoundToInt( tValue * ( mItems.Length - 1 ) );
        if( mPlayerShop != null ) {
            mPlayerShop._iPlayerIndex = tIndex;
            mPlayerShop.ChangePlayerAnimation( tIndex );
        }
        if( mBallShop != null ) {
            mBallShop._iPlayerIndex = tIndex;
            mBallShop.AlreadyBuy( tIndex );
        }
    }
}
