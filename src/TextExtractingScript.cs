/*
 * Writes a dialogue line's formatting to a text file: each colour changer's character range with
 * its bold, italic and resize settings, and the camera shake mode when there is one. Every writer
 * appends to the given path after a caller-supplied prefix, so calls made in order build the file
 * from top to bottom. Two checks flag lines that still hold placeholder test text and strip Unity
 * .meta paths from file lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextExtractingScript : MonoBehaviour
{
    public string LanguageObjectsDirectory;

    private void Awake()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
        
    }


    /// <summary>
    /// Appends one line per changer, and with AddSpace each line is followed by a blank line.
    /// Returns true only when the list held at least one changer.
    /// </summary>
    private bool AddLineColorChangerM(string Path, System.Collections.Generic.List<DialogLineColorChangerBuilder> Changers, string Prefix, bool AddSpace)
    {
        bool Returner = false;
        string ChangersLine = "";

        if (Changers.Count > 0)
        {
            for (int i = 0; i < Changers.Count; i++)
            {
                ChangersLine = "";
                // For a bold-only changer from 3 to 7 with prefix P, the written text is "P ;
                // Color changer number 1 Start number: 3 ; End number: 7 ; Bold = True". Flags
                // that are false add nothing.
                ChangersLine = "Start number: " + Changers[i].StartChangeChar + " ; End number: " + Changers[i].EndChangeChar + 
                    (Changers[i].Bold ? " ; Bold = " + Changers[i].Bold.ToString() : "") +
                    (Changers[i].Italic ? " ; Italic = " + Changers[i].Italic.ToString()  : "") +
                    (Changers[i].ReSize ? " ; Changesize = " + Changers[i].ReSize.ToString() + " ; Changesize: " + Changers[i].Sizer : "");
                if(ChangersLine  != "" & AddSpace)
                {
                    ChangersLine = ChangersLine  + "\n";
                }

                


                System.IO.File.AppendAllText(Path, Prefix + " ; Color changer number " + (i + 1).ToString() + " " + ChangersLine + "\n");

                
            }

            Returner = true;

        }

        return Returner;
    }


    /// <summary>
    /// Gives the same output as the AddSpace overload called with AddSpace true, but returns no
    /// result.
    /// </summary>
    private void AddLineColorChangerM(string Path, System.Collections.Generic.List<DialogLineColorChangerBuilder> Changers, string Prefix)
    {
        string ChangersLine = "";

        if (Changers.Count > 0)
        {
            for (int i = 0; i < Changers.Count; i++)
            {
                ChangersLine = "";
                ChangersLine = "Start number: " + Changers[i].StartChangeChar + " ; End number: " + Changers[i].EndChangeChar + (Changers[i].Bold ? " ; Bold = " + Changers[i].Bold.ToString() : "") +
                    (Changers[i].Italic ? " ; Italic = " + Changers[i].Italic.ToString()  : "") +
                    (Changers[i].ReSize ? " ; Changesize = " + Changers[i].ReSize.ToString() + " ; Changesize: " + Changers[i].Sizer : "");
                if(ChangersLine  != "")
                {
                    ChangersLine = ChangersLine  + "\n";
                }

                System.IO.File.AppendAllText(Path, Prefix + " ; Color changer number " + (i + 1).ToString() + " " + ChangersLine + "\n");


            }

        }
    }

    private bool AddLineShakingrM(string Path, DialogScript.CameraLineShakeModes Shaker, string Prefix)
    {
        bool Returner = false;
        string ChangersLine = "";

        // Writes nothing and returns false for NoShaking. Otherwise it appends the prefix followed
        // directly by the mode's enum name.
        if (Shaker != DialogScript.CameraLineShakeModes.None)
        {

            ChangersLine = Shaker.ToString();


            System.IO.File.AppendAllText(Path, Prefix + ChangersLine + "\n");

            Returner = true;

            
        }

        return Returner;
    }


    private bool CheckThatNoBaseDialogIsContainedM(DialogActorLocalizationHolder Checker)
    {
        bool Returner = false;

        // Returns true when either placeholder text appears. The match is case-sensitive.
        if (Checker.ActualString.Contains("Ola ke ase papa") || Checker.ActualString.Contains("Test Line 1"))
        {
            Returner = true;
        }

        return Returner;
    }

    private List<string> ClearOfMetasM(List<string> OriginalList)
    {
        List<string> Returner = new List<string>();

        if (OriginalList.Count > 0)
        {

            for (int i = 0; i < OriginalList.Count; i++)
            {

                // Any path that contains .meta anywhere is dropped, and the input list is left
                // unchanged.
                if (!OriginalList[i].Contains(".meta"))
                {
                    Returner.Add(OriginalList[i]);
                }
            }

        }

        return Returner;


    }
}
