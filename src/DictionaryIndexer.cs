/*
 * Checks whether a word is in the static Dictionary collections, with a lazily created shared
 * DictionaryIndexer as the entry point. GetInstance creates the single instance and calls
 * Dictionary.StartDictionary on that first call only. SetWord lowercases the word and takes its
 * first character, and CheckForWord uses that character to pick exactly one of the collections
 * Dictionary.A to Dictionary.Z and calls Contains on it. No state is kept apart from the shared
 * instance; every answer comes from the Dictionary collections.
 */
using UnityEngine;
using System.Collections.Generic;

public class DictionaryIndexer
{


    /// <summary>
    /// Protected, so code outside subclasses gets an instance only through GetInstance, which is
    /// what triggers Dictionary.StartDictionary.
    /// </summary>
    protected DictionaryIndexer()
    {
    }

    /// <summary>
    /// Null until the first GetInstance call; afterwards it holds the one instance returned to
    /// every caller.
    /// </summary>
    private static DictionaryIndexer instance = null;

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <returns>The instance.</returns>
    public static DictionaryIndexer GetInstance()
    {

        if (instance == null)
        {
            instance = new DictionaryIndexer();
            // Runs only on the call that creates the instance, so StartDictionary is invoked at
            // most once through this class; later calls return the stored instance without
            // touching Dictionary.
            Dictionary.StartDictionary();

        }
        return instance;
    }

    /// <summary>
    /// Sets the word.
    /// </summary>
    /// <returns><c>true</c>, if word was set, <c>false</c> otherwise.</returns>
    /// <param name="_resultWord">_result word.</param>
    public bool SetWord(string _resultWord)
    {
        string _firstLetter = string.Empty;
        bool _found = false;
        // Needed because CheckForWord compares the letter with lowercase literals using ordinal
        // string equality, so "Apple" would otherwise give "A" and match no branch. ToLower
        // follows the current culture.
        _resultWord = _resultWord.ToLower();
        // Takes the first character as a one-character string. An empty word makes Substring throw
        // ArgumentOutOfRangeException, and a null word has already thrown at ToLower. Example:
        // "Apple" becomes "apple", the letter is "a", and the lookup runs
        // Dictionary.A.Contains("apple").
        _firstLetter = _resultWord.Substring(0, 1);

        _found = CheckForWord(_firstLetter, _resultWord);

        return _found;
    }

    /// <summary>
    /// Public, so a caller can pass any letter; the word is looked up only in the collection that
    /// letter selects, so passing "b" with "apple" searches only Dictionary.B. Uppercase letters,
    /// digits, punctuation, letters outside a to z and strings longer than one character match no
    /// branch and give false.
    /// </summary>
    public bool CheckForWord(string _indexAlphabet, string _resultWord)
    {
        // The chain is exclusive: once a letter matches, a miss in that collection falls through
        // to the final return false without trying any other letter.
        if (_indexAlphabet == "a")
        {
            if (Dictionary.A.Contains(_resultWord))
            {

                return true;
            }
        }
        else
            if (_indexAlphabet == "b")
        {
            if (Dictionary.B.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                if (_indexAlphabet == "c")
        {
            if (Dictionary.C.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                    if (_indexAlphabet == "d")
        {
            if (Dictionary.D.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                        if (_indexAlphabet == "e")
        {
            if (Dictionary.E.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                            if (_indexAlphabet == "f")
        {
            if (Dictionary.F.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                if (_indexAlphabet == "g")
        {
            if (Dictionary.G.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                    if (_indexAlphabet == "h")
        {
            if (Dictionary.H.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                        if (_indexAlphabet == "i")
        {
            if (Dictionary.I.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                            if (_indexAlphabet == "j")
        {
            if (Dictionary.J.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                                if (_indexAlphabet == "k")
        {
            if (Dictionary.K.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                                    if (_indexAlphabet == "l")
        {
            if (Dictionary.L.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                                        if (_indexAlphabet == "m")
        {
            if (Dictionary.M.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                                            if (_indexAlphabet == "n")
        {
            if (Dictionary.N.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                                                if (_indexAlphabet == "o")
        {
            if (Dictionary.O.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                                                    if (_indexAlphabet == "p")
        {
            if (Dictionary.P.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                                                        if (_indexAlphabet == "q")
        {
            if (Dictionary.Q.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                                                            if (_indexAlphabet == "r")
        {
            if (Dictionary.R.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                                                                if (_indexAlphabet == "s")
        {
            if (Dictionary.S.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                                                                    if (_indexAlphabet == "t")
        {
            if (Dictionary.T.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                                                                        if (_indexAlphabet == "u")
        {
            if (Dictionary.U.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                                                                            if (_indexAlphabet == "v")
        {
            if (Dictionary.V.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                                                                                if (_indexAlphabet == "w")
        {
            if (Dictionary.W.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                                                                                    if (_indexAlphabet == "x")
        {
            if (Dictionary.X.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                                                                                        if (_indexAlphabet == "y")
        {
            if (Dictionary.Y.Contains(_resultWord))
            {

                return true;
            }
        }
        else
                                                                                                            if (_indexAlphabet == "z")
        {
            if (Dictionary.Z.Contains(_resultWord))
            {

                return true;
            }
        }
        // Reached for a letter with no branch or for a word the selected collection does not
        // contain.
        return false;
    }
}
