using UnityEngine;

[System.Serializable]
public class InputAndBindingBaseBuilderScr
{
    /// <summary>
    /// Selects which default applies: keyboard key, controller button or axis name.
    /// </summary>
    public enum BindTypes { Keycode, Button, Axis }; //if we have a keycode, use keybaord default. if button, use controler button. if axiz, use axis title

    public string BindingName;  //to bind an input, this variable needs to be the same as the one in unity input manager

    public string KeyboardDefault;
    public string ControllerDefault;

    public string ExploreInput;
    public string CombatInput;

    public string KeyboardOverride;
    public string ControllerOverride;

    /// <summary>
    /// Index fields are plain data here; nothing shown reads them.
    /// </summary>
    public int OverBindIndex;
    public int SpecificBindIndex;
}
