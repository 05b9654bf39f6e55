/*
 * Returns the given condition joined with one of three fixed sayings picked at random, or null for
 * null input.
 */
using System;

namespace de.quaromex.mellavia.csharp2008.OrakelMaschine
{
	public class Orakel
	{
		private Random monHasard = new Random();
		private string[] aSprueche = {
			"ein großes reich wird fallen, wenn du handelst.",
			"was du suchst, kommt, doch nicht so, wie du glaubst.",
			"hüte dich vor dem, was du schon zu kennen meinst."
		};

		public string FragPythia(string sUmgebungsbedingung)
		{
			if(sUmgebungsbedingung == null)
			{
				return null;
			}
			// Next(3) yields 0, 1 or 2, always a valid index.
			return "pythia spricht über " + sUmgebungsbedingung + ": " + aSprueche[monHasard.Next(aSprueche.Length)];
		}
	}
}
