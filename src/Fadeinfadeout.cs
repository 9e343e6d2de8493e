/*
 * Pulses the alpha of a UI Text, a legacy GUIText or GUITexture, or a Renderer's material between
 * _MinFade and _MaxFade. In time-dependent mode, Update flips fadeDir at the bounds and the
 * coroutine applies a deltaTime-scaled step clamped to 0..1. Otherwise FadeInOut adds a raw
 * _FadeSpeed step each frame and changes only _ReFadeOutObject. Start caches the component for the
 * chosen ElementType, and _TextMesh and SpriteTexture use _ReFadeOutObject, which must be
 * assigned.
 */
using UnityEngine;
using System.Collections;

public class Fadeinfadeout : MonoBehaviour
{
	public ElementType _ElementType = ElementType._UiText;

	public Renderer _ReFadeOutObject;

	public float _FadeSpeed = 1.0f;

	public float _MaxFade = 0.5f;

	public float _MinFade = 0.0f;

	public bool _IsTimeDependent = true;

	private GUITexture texture;

	private GUIText _text;

	private UnityEngine.UI.Text _UiText;

	private Color tempcolor;

	float alpha = 1.0f;

	/// <summary>
	/// Starts at 0. Alpha begins at 1.0, above the default _MaxFade of 0.5, so the first check sets
	/// the direction to -1.
	/// </summary>
	int fadeDir;

	void Start()
	{
		switch (_ElementType)
		{
		case ElementType._GuiTexture: 
			texture = gameObject.GetComponent<GUITexture>();
			break;
		case ElementType._GuiText: 
			_text = transform.GetComponent<GUIText>();
			break;
		case ElementType._UiText: 
			_UiText = GetComponent<UnityEngine.UI.Text>();
			break;
		}
	}

	void Update()
	{
		if (_IsTimeDependent)
		{
			// A new coroutine starts every frame. Each one waits for the next frame and then
			// applies one time-scaled step, so one step lands per frame.
			StartCoroutine(AnimateTexture());
			if (alpha >= _MaxFade)
			{
				fadeDir = -1;
			}
			else if (alpha <= _MinFade)
			{
				fadeDir = 1;
			}
		}
		else
		{
			FadeInOut();
		}
	}

	IEnumerator AnimateTexture()
	{
		yield return null;
		alpha += fadeDir * _FadeSpeed * Time.deltaTime;
		// Clamp01 bounds alpha to 0..1, not to _MinFade.._MaxFade, so alpha can pass a bound by up
		// to one step before the direction flips.
		alpha = Mathf.Clamp01(alpha);
		switch (_ElementType)
		{
		case ElementType._GuiTexture: 
			tempcolor = texture.color;
			break;
		case ElementType._GuiText: 
			tempcolor = _text.color;
			break;
		case ElementType._TextMesh: 
			tempcolor = _ReFadeOutObject.material.color;
			break;
		case ElementType.SpriteTexture: 
			tempcolor = _ReFadeOutObject.material.color;
			break;
		case ElementType._UiText: 
			tempcolor = _UiText.color;
			break;
		}
		tempcolor.a = alpha;
		switch (_ElementType)
		{
		case ElementType._GuiTexture: 
			texture.color = tempcolor;
			break;
		case ElementType._GuiText: 
			_text.color = tempcolor;
			break;
		case ElementType._TextMesh: 
			_ReFadeOutObject.material.color = tempcolor;
			break;
		case ElementType.SpriteTexture: 
			_ReFadeOutObject.material.color = tempcolor;
			break;
		case ElementType._UiText: 
			_UiText.color = tempcolor;
			break;
		}
	}


	void FadeInOut()
	{
		if (alpha >= _MaxFade)
		{
			fadeDir = -1;
		}
		else if (alpha <= _MinFade)
		{
			fadeDir = 1;
		}
		// This path has no clamp and no deltaTime. With _FadeSpeed 1 and bounds 0..0.5, alpha goes
		// 1 → 0 → 1 → 0, once per frame.
		alpha += fadeDir * _FadeSpeed;
		// This path always uses _ReFadeOutObject, whatever _ElementType is set to.
		tempcolor = _ReFadeOutObject.material.color;
		tempcolor.a = alpha;
		_ReFadeOutObject.material.color = tempcolor;
	}
	public enum ElementType
	{
		_GuiTexture,
		_GuiText,
		_TextMesh,
		SpriteTexture,
		_UiText
	}
}
