/*
 * Sorts the shipped word list into twenty-six static lists, one per lowercase first letter.
 * StartDictionary loads the Dictionary text asset from Resources and appends each word to its
 * letter's list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Word lists by first letter, filled from the word list shipped in Resources/Dictionary.
/// </summary>
public class Dictionary
{
	public static List<string> A = new List<string>(), B = new List<string>(), C = new List<string>(), D = new List<string>(),
		E = new List<string>(), F = new List<string>(), G = new List<string>(), H = new List<string>(), I = new List<string>(),
		J = new List<string>(), K = new List<string>(), L = new List<string>(), M = new List<string>(), N = new List<string>(),
		O = new List<string>(), P = new List<string>(), Q = new List<string>(), R = new List<string>(), S = new List<string>(),
		T = new List<string>(), U = new List<string>(), V = new List<string>(), W = new List<string>(), X = new List<string>(),
		Y = new List<string>(), Z = new List<string>();
	
	public static void StartDictionary()
	{
		// The array follows alphabetical order, so word[0] - 'a' picks the matching list.
		List<string>[] lists = new List<string>[]{A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z};
		TextAsset words = Resources.Load("Dictionary") as TextAsset;
		
		foreach(string line in words.text.Split('\n'))
		{
			string word = line.Trim().ToLower();
			// Empty lines and words not starting with a to z are dropped. For example, " Apple\r"
			// becomes "apple" and goes to A, index 0. Nothing is cleared first, so a second call
			// adds every word again.
			if(word.Length > 0 && word[0] >= 'a' && word[0] <= 'z') { lists[word[0] - 'a'].Add(word); }
		}
	}
}
