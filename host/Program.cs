using System;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		/// <summary>dotnet run --project host [PREFS_FILE]: one command a line on standard input.</summary>
		public static void Main(string[] args)
		{
			Shell.Boot(args.Length > 0 ? args[0] : null);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string output = Shell.Do(line);
				if (output != "") Console.WriteLine(output);
			}
			PlayerPrefs.Save();
		}
	}
}
