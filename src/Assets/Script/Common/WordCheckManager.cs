/*
 * Validates player names: IsReglar accepts a character only if it is a letter or digit, and
 * BadWordCheck returns true only for a non-empty name that contains no NG word from the master
 * data.
 */
using System;

/// <summary>
/// 名前に使える文字とNGワードのチェック
/// </summary>
public static class WordCheckManager
{
	/// <summary>
	/// 名前に使える文字か（文字と数字。記号、空白、絵文字などのサロゲートは使えない）
	/// </summary>
	public static bool IsReglar(char c)
	{
		return char.IsLetterOrDigit(c);
	}

	/// <summary>
	/// 名前として使えるか（空でなく、NGワード（MasterNgWordText）を含まない）
	/// </summary>
	public static bool BadWordCheck(string word)
	{
		if (string.IsNullOrEmpty(word))
		{
			return false;
		}
		foreach (MasterNGWordText ngWord in MasterDataCenter.getMasterNGWordText.Values)
		{
			// Ordinal, case-insensitive substring search, so an NG word inside a longer word still
			// rejects the name.
			if (word.IndexOf(ngWord.text, StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return false;
			}
		}
		return true;
	}
}
