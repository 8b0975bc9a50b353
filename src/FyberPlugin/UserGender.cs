/*
 * Gender choices male, female and other, separate from Analytics.UserGender.
 */
namespace FyberPlugin {
public enum UserGender {
	male,
	female,
	other
}
}
