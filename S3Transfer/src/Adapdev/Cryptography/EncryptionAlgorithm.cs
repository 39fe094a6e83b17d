/*
 * Lists the symmetric ciphers to choose from. They are numbered from 1, so an enum left at its
 * default zero matches no member.
 */
namespace Adapdev.Cryptography
{
	public enum EncryptionAlgorithm
	{
		/// <summary>
		/// Specifies the DES encryption algorithm (not recommended)
		/// </summary>
		Des		=			1,
		/// <summary>
		/// Specifies the RC2 encryption algorithm
		/// </summary>
		Rc2		=			2,
		/// <summary>
		/// Specifies the Rijndael encryption algorithm
		/// </summary>
		Rijndael =			3,
		/// <summary>
		/// Specifies the TripleDES encryption algorithm
		/// </summary>
		TripleDes =			4
	}
}
