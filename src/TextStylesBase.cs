/*
 * Scene component holding the TStyle array that TextStyle finds and indexes by type.
 */
using UnityEngine;

public class TextStylesBase : MonoBehaviour
{
	public TStyle[] styles;
}
