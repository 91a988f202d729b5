using System.Collections;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// Jsonの読み込み
/// </summary>
public class LoadTextData {

	/// <summary>
	/// Jsonの解析
	/// </summary>
	/// <returns>The parse.</returns>
	/// <param name="text">Text.</param>
	public static IList Parse(string text) {

		// The top-level JSON value must be an array, or this cast throws.
		return (IList)Json.Deserialize(text);
	}
}
