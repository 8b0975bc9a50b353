/*
 * Two-letter uppercase language codes; declaration order fixes each underlying integer value.
 */
using UnityEngine;

public enum Languages
{
	EN,
	RU,
	UR,
	AR,
	ZH,
	DE,
	DA,
	ES,
	FI,
	FR,
	ID,
	HE,
	HI,
	IT,
	JA,
	KO,
	MS,
	NL,
	FL,
	PL,
	PT,
	RO,
	SV,
	TH,
	TR,
	UK,
	VI
}
