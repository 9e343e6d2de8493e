using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GUIAnimationState
{
    public Vector3 _Position;
    public Vector3 _Scale;
    public Color _Color;
}

/// <summary>
/// Poses an item of a screen by its states: anchored position, scale and the Graphic's colour.
/// GUIItemsManager steps through them on entry and back on exit.
/// </summary>
public class GUIAnimator : MonoBehaviour {

    public GUIAnimationState[] _GUIAnimationState = new GUIAnimationState[0];

    public void Apply( GUIAnimationState pFrom, GUIAnimationState pTo, float pT ) {
        RectTransform tRect = GetComponent< RectTransform >();
        if( tRect != null ) {
            tRect.anchoredPosition3D = Vector3.Lerp( pFrom._Position, pTo._Position, pT );
        }
        transform.localScale = Vector3.Lerp( pFrom._Scale, pTo._Scale, pT );
        Graphic tGraphic = GetComponent< Graphic >();
        if( tGraphic != null ) {
            tGraphic.color = Color.Lerp( pFrom._Color, pTo._Color, pT );
        }
    }
}
