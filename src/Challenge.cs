/*
 * Picks a challenge word from a fixed table chosen by word length, and stores the word and its
 * meaning in the static fields word and wordMeaning. PickNewWord passes an empty string, so a
 * random entry is chosen. GetWordMeaningInReplay passes a known word, and that word is kept only
 * while GameOver.isGameOver is true. Word2Dictionary clears that flag once it has used it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class Challenge : MonoBehaviour
{
    private static string word;
    public GameObject _gamecontroller;
    public GameObject[] wordBagPrefab;
    public GameObject highestScoreWordbag;
    private int playerLvl;
    private Text challengeWord;
    public static string wordMeaning;
    public static List<string> solvedWordList;
    WordDictData loadedWordData;
    bool isMultiplayer;
    public static Challenge challengeScript;

    private void Awake()
    {
        // Stores a static handle so other scripts can reach this instance; if several instances
        // exist, the last one to wake overwrites it.
        challengeScript = gameObject.GetComponent<Challenge>();
    }

    /// <summary>
    /// Picks a new word with the given number of letters, from the table of that length, and sets
    /// its meaning.
    /// </summary>
    public string PickNewWord(int letters)
    {
        // Any length other than 2, including 0 or 5, falls through to Word3Dictionary.
        if (letters == 2)
            return Word2Dictionary(string.Empty);
        return Word3Dictionary(string.Empty);
    }

    /// <summary>
    /// Sets wordMeaning for the given word through the table of its length. GameOver.isGameOver must
    /// be set first, so the word is kept rather than replaced by a random one.
    /// </summary>
    public void GetWordMeaningInReplay(string solvedWord)
    {
        // Dispatches on the word's length, so a null word throws here.
        if (solvedWord.Length == 2)
            Word2Dictionary(solvedWord);
        else
            Word3Dictionary(solvedWord);
    }

    /// <summary>
    /// The word's letters in a random order.
    /// </summary>
    public string rearrangeWord(string toScramble)
    {
        // Each letter gets a random float key and OrderBy sorts by those keys, so the result can
        // match the input order, e.g. "GO" may stay "GO".
        return new string(toScramble.OrderBy(letter => Random.Range(0f, 1f)).ToArray());
    }

    string Word2Dictionary(string selWord)
    {
        // The table is rebuilt on every call; its keys are the only words this path can set.
        Dictionary<string, string> TwoLetterWords = new Dictionary<string, string>
        {
            { "GO", "A Board Game For Two Players Who Place Counters On A Grid" },
            { "OX", "Any Of Various Wild Bovines Especially Of The Genera Bos Or Closely Related Bibos" },
            { "PH", "(From Potential Of Hydrogen) The Logarithm Of The Reciprocal Of Hydrogen-Ion Concentration In Gram Atoms Per Liter" },
            { "AB", "The Blood Group Whose Red Cells Carry Both The A And B Antigens" },
            { "XX", "(Genetics) Normal Complement Of Sex Chromosomes In A Female" },
            { "XY", "(Genetics) Normal Complement Of Sex Chromosomes In A Male" },
            { "MS", "A Form Of Address For A Woman" },
            { "MU", "The 12Th Letter Of The Greek Alphabet" },
            { "AS", "Used To Convey Relative Extend Or Degree" },
            { "PI", "The 16Th Letter Of The Greek Alphabet" },
            { "AW", "An Exclamation" },
            { "ER", "An Expression Of Hesitation" },
            { "DO", "The Syllable Naming The First (Tonic) Note Of Any Major Scale In Solmization" },
            { "RE", "The Syllable Naming The Second (Supertonic) Note Of Any Major Scale In Solmization" },
            { "MI", "The Syllable Naming The Third (Mediant) Note Of Any Major Scale In Solmization" },
            { "NO", "A Negative" },
            { "AD", "A Public Promotion Of Some Product Or Service" },
            { "MA", "Informal Terms For A Mother" },
            { "IN", "Currently Fashionable" },
            { "UP", "Towards A Higher Position" },
            { "ON", "In Operation Or Operational" },
            { "CE", "Of The Period Coinciding With The Christian Era" },
            { "BC", "Before The Christian Era" },
            { "SO", "In A Manner That Facilitates" },
            { "BY", "So As To Pass A Given Point" },
            { "BE", "Spend Or Use Time" },
            { "YO", "A Call For Effort" },
        };

        // A true flag keeps the caller's word; clearing it makes the next call pick at random
        // again.
        if (GameOver.isGameOver == true)
        {
            word = selWord;
            GameOver.isGameOver = false;
        }
        else
        {
            // The integer overload excludes the upper bound, so with 27 entries the index runs
            // from 0 to 26.
            var randomIndex = Random.Range(0, TwoLetterWords.Count);
            word = TwoLetterWords.ElementAt(randomIndex).Key;
        }
        // In the kept-word branch, selWord must be one of the table's keys, or the lookup throws.
        wordMeaning = TwoLetterWords[word];

        return word;
    }
}
