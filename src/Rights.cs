// Written for this project from its callers: the effect and spell codes each rank may use.
using System.Collections.Generic;

public static class Rights {

	// Game master "111111": every code a CheckRights asks for.
	public static string[] spellArrayGM = Codes(0, 16, 21, 65, 80, 112, 121, 132, 140, 141, 150, 152);
	// Regional "01Reg..": its own Alt+B / Alt+V effects, the aura and the shuttle.
	public static string[] spellArrayRC = Codes(101, 112, 121, 132, 141, 141, 151, 151);
	// Member "123456": effects 01 to 16 and the aura.
	public static string[] spellArrayLambda = Codes(1, 16, 141, 141);
	// "001": the aura and the shuttle.
	public static string[] spellArrayAlpha = Codes(141, 141, 151, 151);
	// No level code: the free aura.
	public static string[] spellArrayZero = Codes(141, 141);

	// Pairs of first and last code, written as the callers compare them: "01", "16", "141".
	static string[] Codes(params int[] ranges) {
		List<string> codes = new List<string>();
		for (int i = 0; i < ranges.Length; i += 2)
			for (int c = ranges[i]; c <= ranges[i + 1]; c++)
				codes.Add(c.ToString("00"));
		return codes.ToArray();
	}
}
