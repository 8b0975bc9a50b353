/*
 * Style kinds whose integer values index TextStylesBase.styles, so order matters.
 */
using UnityEngine;

public enum TextStyleType
{
	TitleBig,
	TitleContent,
	Text,
	Button,
	BigContent,
	BigButton
}
