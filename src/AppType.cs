/*
 * Two app variants, GooglePlay_iOsFree and Amazon_iOsFull, valued 0 and 1.
 */
using UnityEngine;

public enum AppType
{
	GooglePlay_iOsFree,
	Amazon_iOsFull
}
