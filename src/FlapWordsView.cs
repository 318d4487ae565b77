/*
 * Adds no logic component; ShowWords passes the words field to App.ShowFlapWords.
 */
using Norvotor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using ABM;

public class FlapWordsView : View
{
    public string words;

    public void ShowWords()
    {
        App.ShowFlapWords(words);
    }

}
