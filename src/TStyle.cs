/*
 * Serializable text size, color, shadow and outline settings that TextStyle copies onto a UI Text.
 */
using UnityEngine;

[System.Serializable]
public class TStyle
{
		public TextStyleType type;
		public bool useShadow = true;
		public bool useOutline = true;
		public Color textColor;
		
		public Color shadowColor = Color.grey;
		public Color outlineColor = Color.grey;
		
		public int textSize;
		
		public Vector2 shadowOffset;
		public Vector2 outlineOffset;
}
