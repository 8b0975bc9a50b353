/*
 * Copies the TStyle picked by type from the scene's TextStylesBase onto this object's Text,
 * adding, updating or removing Shadow and Outline components to match. ApplyParams runs once in
 * Awake, then every frame while isTest is set; ExecuteInEditMode lets this run in the editor too.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class TextStyle:MonoBehaviour
{
	public TextStyleType type;
	public bool isTest;

	Text text;
	Shadow shadow;
	Outline outline;
	
	TextStylesBase styleBase;
	TStyle style;

	void Awake ()
	{
		text = GetComponent<Text> ();
		styleBase = FindObjectOfType<TextStylesBase> ();

		ApplyParams ();
	}
	
	void ApplyParams ()
	{
		if (styleBase == null) return;
		
		// The enum value indexes styles by position, so the array order must follow TextStyleType.
		style = styleBase.styles [(int)type];
		
		//text
		text.fontSize = style.textSize;
		text.color = style.textColor;
		
		//shadow
		shadow = this.GetComponent<Shadow> ();
		if (style.useShadow) {
			if (shadow == null) 
				shadow = gameObject.AddComponent<Shadow> ();

			shadow.effectColor = style.shadowColor;
			shadow.effectDistance = style.shadowOffset;
		} 
		else {
			if (shadow != null) 
				DestroyImmediate (shadow);
		}
		
		//outline
		outline = GetComponent<Outline> ();
		if (style.useOutline) {
			if (outline == null) 
				outline = gameObject.AddComponent<Outline> ();
			
			outline.effectColor = style.outlineColor;
			outline.effectDistance = style.outlineOffset;
		} 
		else {
			if (outline != null) 
				DestroyImmediate (outline);
		}
	}

	void Update ()
	{
		if (isTest)
			ApplyParams ();
	}
}
