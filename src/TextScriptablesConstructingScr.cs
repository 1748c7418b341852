/*
 * Counts tagged instances in a block of text in three ways: by every name of the ComesFrom enum,
 * by four-digit numbers not preceded by another digit, or by a given marker string. Each
 * CheckString overload takes the text and a counter by ref, so it cuts the consumed part off the
 * caller's text and adds to the caller's count. ClearOfMetasM separately filters lists of file
 * names.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextScriptablesConstructingScr : MonoBehaviour
{
    public List<string> LanguageDirectories = new List<string>();
    public List<string> ScriptableLanguageDirectories = new List<string>();
    public string ConstructFromDir;
    public string ReadTextString;
    // Start is called before the first frame update
    void Awake()
    {
         
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Because stringbulk is a value parameter, the cutting done inside CheckString changes only
    /// this local copy, never the caller's string; the returned count sums matches across all enum
    /// names.
    /// </summary>
    private int CheckHowManyInstancesInStringBulkM(string stringbulk)
    {
        int InstanceCounter = 0;
        CheckString(ref stringbulk, ref InstanceCounter);
        return InstanceCounter;
    }

    private void CheckString(ref string Bulk, ref int Counter)
    {
        string ToCheck ="";
        string TempBulk = Bulk;
        for (int p = 0; p < System.Enum.GetValues(typeof(DialogActorLocalizationHolderListBuilder.ComesFrom)).Length; p++) 
        {
            ToCheck = System.Enum.GetValues(typeof(DialogActorLocalizationHolderListBuilder.ComesFrom)).GetValue(p).ToString();
            // Bulk is reset to the untouched copy for each enum name, so every name is counted
            // over the whole text; with names A and B and the text "A B A", A adds 2 and B adds 1,
            // for a total of 3.
            Bulk = TempBulk;
            if (Bulk.Contains(ToCheck))
            {
                // Each pass cuts Bulk just past the found name, so the next Contains sees only
                // later text; at most 100 matches are counted per name, and the loop stops at the
                // first pass with no match.
                for (int i = 100; i > 0; i--)
                {
                    bool Decreaser = true;
                    if (Bulk.Contains(ToCheck))
                    {
                        Counter = Counter + 1;
                        Decreaser = false;
                        Bulk = Bulk.Substring(Bulk.IndexOf(ToCheck) + ToCheck.Length);

                    }
                    if (Decreaser == true)
                    {
                        break;
                    }
                }
            }
        }
    }

    private void CheckString(ref string Bulk, ref int Counter, ref bool FInder)
    {
        // Candidates are tried from 0000 upward and the first accepted one wins. Only its first
        // occurrence is checked, and it is accepted only when it is not at index 0 and is preceded
        // by a non-digit. In "x12345", 1234 at index 1 is accepted; 2345 alone would be rejected
        // because it is preceded by 1.
        if (Bulk.Length > 0)
        {
            for (int i = 0; i < 10; i++)
            {
                bool PreFinder = false;
                string ConstructedString = "";
                for (int i2 = 0; i2 < 10; i2++)
                {
                    bool innerfinder = false;
                    for (int i3 = 0; i3 < 10; i3++)
                    {
                        bool innermostfinder = false;
                        for (int i4 = 0; i4 < 10; i4++)
                        {
                            ConstructedString = i.ToString() + i2.ToString() + i3.ToString() + i4.ToString();
                            if (Bulk.Contains(ConstructedString))
                            {
                                print(ConstructedString);
                                int ConstructedStringLocator = Bulk.IndexOf(ConstructedString);
                                if(ConstructedStringLocator > 0&& Bulk.Substring(ConstructedStringLocator-1,1)!="0"
                                    && Bulk.Substring(ConstructedStringLocator - 1, 1) != "1"
                                    && Bulk.Substring(ConstructedStringLocator - 1, 1) != "2"
                                    && Bulk.Substring(ConstructedStringLocator - 1, 1) != "3"
                                    && Bulk.Substring(ConstructedStringLocator - 1, 1) != "4"
                                    && Bulk.Substring(ConstructedStringLocator - 1, 1) != "5"
                                    && Bulk.Substring(ConstructedStringLocator - 1, 1) != "6"
                                    && Bulk.Substring(ConstructedStringLocator - 1, 1) != "7"
                                    && Bulk.Substring(ConstructedStringLocator - 1, 1) != "8"
                                    && Bulk.Substring(ConstructedStringLocator - 1, 1) != "9")
                                {
                                    PreFinder = true;
                                    innerfinder = true;
                                    innermostfinder = true;
                                    break;
                                }

                            }

                        }
                        if (innermostfinder==true)
                        {
                            break;
                        }
                    }
                    if(innerfinder == true)
                    {
                        break;
                    }

                }
                if (PreFinder == true)
                {
                    Counter = Counter + 1;
                    // The cut removes everything up to the end of the matched four digits; each
                    // call counts at most one match.
                    Bulk = Bulk.Remove(0, Bulk.IndexOf(ConstructedString) + ConstructedString.Length);
                    FInder = true;
                    break;
                }
            }

        }
    }

    private void CheckString(ref string Bulk,string ToCheck, ref int Counter,ref bool FInder)
    {
        if (Bulk.Contains(ToCheck))
        {
            print("Found");
            Counter = Counter + 1;
            // The cut spans everything up to the end of the matched ToCheck, and at most one
            // occurrence is counted per call.
            Bulk = Bulk.Remove(0, Bulk.IndexOf(ToCheck) + ToCheck.Length);
            FInder = true;
        }
    }

    

    /// <summary>
    /// Builds a new list without any entry that contains ".meta" anywhere in its text, keeping the
    /// original order; the input list is not changed, and an empty input gives an empty list.
    /// </summary>
    List<string> ClearOfMetasM(List<string> OriginalList)
    {
        List<string> ReturnList = new List<string>();
        if (OriginalList.Count > 0)
        {
            for (int i = 0; i < OriginalList.Count; i++)
            {
                if (OriginalList[i].Contains(".meta") == false)
                {
                    ReturnList.Add(OriginalList[i]);
                }
            }
        }
        return ReturnList;
    }
}
