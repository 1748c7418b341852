/*
 * A serializable name and value pair that scripts keep in lists as inspector-edited parameters,
 * mostly read by index; the copy constructor duplicates both fields.
 */
using UnityEngine;

[System.Serializable]
public class FloatsBuilder {

    public string ParamName;
    public float ParamValue;

    public FloatsBuilder(string Namer, float Value)
    {
        ParamName = Namer;
        ParamValue = Value;
    }
    public FloatsBuilder(FloatsBuilder Builder)
    {
        ParamName = Builder.ParamName;
        ParamValue = Builder.ParamValue;
    }
    public FloatsBuilder()
    {
        ParamName = "";
        ParamValue = 0;
    }
}
