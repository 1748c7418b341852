/*
 * Keeps a single persistent key-binding controller that moves binding strings between a
 * KeyBindingListBuilder asset (OverInputScriptable), saved preferences and the live input
 * listener. At start, the first instance claims the static Instance. After a short delay it pushes
 * each entry's saved or stored override to the listener, for both keyboard and controller. Each
 * bind derives the listener's name index and a sub index from an entry index, sends the listener
 * the form returned by InputNameDirtyM, and keeps the cleaned form in the asset. The four-argument
 * CallInputBindM also mirrors directional entries onto their pair and swaps keys between
 * conflicting combat entries. Update toggles the settings canvas with F12, resets bindings with
 * F11, and runs per-frame checks that can close the canvas or restore defaults.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class KeyBindingManagerScr : MonoBehaviour
{
    public int MemoryControlInt;
    /// <summary>
    /// Set by the first instance to run Start. Later instances remove their own component, so this
    /// keeps pointing at the one that survives scene loads.
    /// </summary>
    public static KeyBindingManagerScr Instance;
    /// <summary>
    /// Taken from NewInputListenerTaltezoScr.Instance in OnEnablingM, so it is null until Start has
    /// run. Every bind, clear and reassign call below goes through it.
    /// </summary>
    NewInputListenerTaltezoScr Listener;
    public ScriptableObject DefaultInputsScriptables;
    /// <summary>
    /// Working binding asset, cast to KeyBindingListBuilder wherever it is read. Each InputsList
    /// entry holds a default and an override string for keyboard and for controller, and the
    /// methods below rewrite the overrides in place.
    /// </summary>
    public ScriptableObject OverInputScriptable;
    public ScriptableObject KeyboardInputScriptables;
    public ScriptableObject ControllerInputScriptables;
    /// <summary>
    /// Shown and hidden through CanvasAblerM. Update and PauseFailsafeM read its active state every
    /// frame, so it must be assigned.
    /// </summary>
    public GameObject CanvasObjt;
    /// <summary>
    /// Finds the player object for the pause check and plays the reset sound in the default-reset
    /// methods.
    /// </summary>
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Entry indexes treated as combat bindings, whose keys are swapped on conflict. The
    /// four-argument CallInputBindM replaces this list with one that also holds 20 and 21, so every
    /// membership check after that call sees nine entries instead of seven.
    /// </summary>
    public List<int> CombatCardinaliaIndexes = new List<int> { 10, 12, 14, 16, 18, 22, 30 };
    public List<int> CombatCardinaliaActIndexes = new List<int> { 4, 6, 8, 10 };

    // Start is called before the first frame update
    void Start()
    {
      OnEnablingM();      
    }
    /// <summary>
    /// Only the first instance continues. It is kept across scene loads and detached from any
    /// parent, then takes the listener and schedules the delayed boot rebinding.
    /// </summary>
    void OnEnablingM()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            transform.parent = null;
        }
        else
        {
            // Removes only this component, not its GameObject, and skips the rebinding below.
            DestroyImmediate(this);
            return;
        }
        // The listener's own Instance must already be set at this point; otherwise Listener stays
        // null and the coroutine's first listener call throws a NullReferenceException.
        Listener =  NewInputListenerTaltezoScr.Instance;
        OverInputBootRebindingM();
    }
    /// <summary>
    /// Changes the canvas only when its state differs from ToMake, so repeated calls with the same
    /// value do nothing.
    /// </summary>
    public void CanvasAblerM(bool ToMake)
    {
        if(CanvasObjt.activeInHierarchy != ToMake)
        {
            CanvasObjt.SetActive(ToMake);
        }
    }
    public void OverInputBootRebindingM()
    {
        StartCoroutine(WaiterRebinderMemoryM());
    }
    /// <summary>
    /// Boot pass: restores every entry for both modes from saved preferences without writing them
    /// back, then asks the listener to reassign its asset. An unset or empty asset skips the loop
    /// but still reaches the reassign call.
    /// </summary>
    IEnumerator  WaiterRebinderMemoryM()
    {
        // A WaitForSeconds yield always resumes in a later frame, so the bindings are pushed after
        // Start has returned, not during it.
        yield return new WaitForSeconds(Time.deltaTime);
        // The cast runs before the null check. A null asset simply casts to null, but an asset of
        // another ScriptableObject type throws an InvalidCastException here.
        KeyBindingListBuilder LoadList1 = (KeyBindingListBuilder)OverInputScriptable;
        if (OverInputScriptable != null && LoadList1.InputsList.Count > 0)
        {
            for (int i = 0; i < LoadList1.InputsList.Count; i++)
            {
                // Sub index pattern: entries 0 to 3 get 1 to 4 and entries 4 to 7 repeat 1 to 4,
                // so entry 6 gets 3. Every entry from 8 on keeps 0.
                var Subs = 0;
                if (i == 0) { Subs = 1; }
                if (i == 1) { Subs = 2; }
                if (i == 2) { Subs = 3; }
                if (i == 3) { Subs = 4; }
                if (i == 4) { Subs = 1; }
                if (i == 5) { Subs = 2; }
                if (i == 6) { Subs = 3; }
                if (i == 7) { Subs = 4; }
                CallInputBindNoPrefSetM(i, KeyBindingCanvasManagerScr.ControlModes.Keyboard, Subs);
                CallInputBindNoPrefSetM(i, KeyBindingCanvasManagerScr.ControlModes.Controller, Subs);
            }
        }
        Listener.ReassingAsset2M() ;
    }
    public void OverInputBootRebindingM(int Except)
    {
        StartCoroutine(WaiterRebinderMemoryM(Except));
    }
    /// <summary>
    /// Same delayed pass as the parameterless version, but it reapplies the overrides already held
    /// in the asset instead of reading saved preferences.
    /// </summary>
    IEnumerator WaiterRebinderMemoryM(int Exceptor)
    {
        yield return new WaitForSeconds(Time.deltaTime);
        KeyBindingListBuilder LoadList1 = (KeyBindingListBuilder)OverInputScriptable;
        if (OverInputScriptable != null && LoadList1.InputsList.Count > 0)
        {
            for (int i = 0; i < LoadList1.InputsList.Count; i++)
            {
                var Subs = 0;
                if(i == 0) { Subs = 1; }
                if (i == 1) { Subs = 2; }
                if (i == 2) { Subs = 3; }
                if (i == 3) { Subs = 4; }
                if (i == 4) { Subs = 1; }
                if (i == 5) { Subs = 2; }
                if (i == 6) { Subs = 3; }
                if (i == 7) { Subs = 4; }
                CallInputReBindNoPrefSetM(i, KeyBindingCanvasManagerScr.ControlModes.Keyboard, Subs);
                CallInputReBindNoPrefSetM(i, KeyBindingCanvasManagerScr.ControlModes.Controller, Subs);
            }
        }
        Listener.ReassingAsset2M();
    }
    /// <summary>
    /// Restores one entry for the given mode to its default. The asset override takes the default,
    /// the listener slot is given an empty string, and the default is written to saved preferences.
    /// </summary>
    public void ClearInputBindPrefSetM(int Index, KeyBindingCanvasManagerScr.ControlModes Inputt, int SubIndex)
    {
        int NameIndex = 0;

            // Name index mapping shared by every bind method here: entries 0 to 3 share name index
            // 0, entries 4 to 7 share 1, and later entries map to Index minus 6, so entry 12 maps
            // to 6.
            if (Index == 0 || Index == 1 || Index == 2 || Index == 3) { NameIndex = 0; }
            else if (Index == 4 || Index == 5 || Index == 6 || Index == 7) { NameIndex = 1; }
            else { NameIndex = Index - 6; }

            KeyBindingListBuilder LoadList1 = (KeyBindingListBuilder)OverInputScriptable;
            switch (Inputt)
            {
                case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                    LoadList1.InputsList[Index].KeyboardOverride = LoadList1.InputsList[Index].KeyboardDefault;
                    Listener.ModifyInputViaIndexM(NameIndex, Inputt, "", SubIndex);
                    Listener.SetInputPrefM(NameIndex, LoadList1.InputsList[Index].KeyboardDefault, Inputt, SubIndex );
                    break;
                case KeyBindingCanvasManagerScr.ControlModes.Controller:
                    LoadList1.InputsList[Index].ControllerOverride = LoadList1.InputsList[Index].ControllerDefault;
                    Listener.ModifyInputViaIndexM(NameIndex, Inputt, "", SubIndex);
                    Listener.SetInputPrefM(NameIndex, LoadList1.InputsList[Index].ControllerDefault, Inputt, SubIndex);
                    break;
            }
    }
    /// <summary>
    /// Same reset as ClearInputBindPrefSetM but leaves saved preferences untouched.
    /// CallInputInitialDefaultM uses it.
    /// </summary>
    public void ClearInputBindNoPrefSetM(int Index, KeyBindingCanvasManagerScr.ControlModes Inputt, int SubIndex)
    {
        int NameIndex = 0;
        
            if (Index == 0 || Index == 1 || Index == 2 || Index == 3) { NameIndex = 0; }
            else if (Index == 4 || Index == 5 || Index == 6 || Index == 7) { NameIndex = 1; }
            else { NameIndex = Index - 6; }
        
        KeyBindingListBuilder LoadList1 = (KeyBindingListBuilder)OverInputScriptable;
        switch (Inputt)
        {
            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                LoadList1.InputsList[Index].KeyboardOverride = LoadList1.InputsList[Index].KeyboardDefault;
                Listener.ModifyInputViaIndexM(NameIndex, Inputt, "", SubIndex);
                break;
            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                LoadList1.InputsList[Index].ControllerOverride = LoadList1.InputsList[Index].ControllerDefault;
                Listener.ModifyInputViaIndexM(NameIndex, Inputt, "", SubIndex);
                break;
        }
        
    }
    /// <summary>
    /// Restores one entry from saved preferences without writing them. The stored pref string is
    /// cleaned into the asset, its decorated form goes to the listener, and the override is cleaned
    /// again so the asset keeps the plain name. An unassigned result is kept as it is, not replaced
    /// by the default.
    /// </summary>
    public void CallInputBindNoPrefSetM(int Index, KeyBindingCanvasManagerScr.ControlModes Inputt, int SubIndex)
    {
        int NameIndex = 0;

        if (Index == 0 || Index == 1 || Index == 2 || Index == 3) { NameIndex = 0; }
        else if (Index == 4 || Index == 5 || Index == 6 || Index == 7) { NameIndex = 1; }
        else { NameIndex = Index - 6; }

        KeyBindingListBuilder LoadList1 = (KeyBindingListBuilder)OverInputScriptable;
        switch (Inputt)
        {
            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                // Cleaning first means InputNameDirtyM receives the plain name rather than an
                // already decorated one.
                LoadList1.InputsList[Index].KeyboardOverride = Listener.InputNameClearingM(Listener.InputOverridePrefStringRetrieverM(NameIndex, Inputt, SubIndex ));
                Listener.ModifyInputViaIndexM(NameIndex, Inputt, Listener.InputNameDirtyM(LoadList1.InputsList[Index].KeyboardOverride, Inputt), SubIndex);
                LoadList1.InputsList[Index].KeyboardOverride = Listener.InputNameClearingM(LoadList1.InputsList[Index].KeyboardOverride);
                break;
            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                LoadList1.InputsList[Index].ControllerOverride = Listener.InputNameClearingM(Listener.InputOverridePrefStringRetrieverM(NameIndex, Inputt, SubIndex));
                Listener.ModifyInputViaIndexM(NameIndex, Inputt, Listener.InputNameDirtyM(LoadList1.InputsList[Index].ControllerOverride, Inputt), SubIndex);
                LoadList1.InputsList[Index].ControllerOverride = Listener.InputNameClearingM(LoadList1.InputsList[Index].ControllerOverride);
                break;
        }
    }
    /// <summary>
    /// Pushes whatever override the asset already holds to the listener, reading no preferences,
    /// then cleans the override so it stays in plain form.
    /// </summary>
    public void CallInputReBindNoPrefSetM(int Index, KeyBindingCanvasManagerScr.ControlModes Inputt, int SubIndex)
    {
        int NameIndex = 0;
        
            if (Index == 0 || Index == 1 || Index == 2 || Index == 3) { NameIndex = 0; }
            else if (Index == 4 || Index == 5 || Index == 6 || Index == 7) { NameIndex = 1; }
            else { NameIndex = Index - 6; }
        
        KeyBindingListBuilder LoadList1 = (KeyBindingListBuilder)OverInputScriptable;
        switch (Inputt)
        {
            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                Listener.ModifyInputViaIndexM(NameIndex, Inputt, Listener.InputNameDirtyM(LoadList1.InputsList[Index].KeyboardOverride, Inputt), SubIndex);
                LoadList1.InputsList[Index].KeyboardOverride = Listener.InputNameClearingM(LoadList1.InputsList[Index].KeyboardOverride);
                break;
            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                Listener.ModifyInputViaIndexM(NameIndex, Inputt, Listener.InputNameDirtyM(LoadList1.InputsList[Index].ControllerOverride, Inputt), SubIndex);
                LoadList1.InputsList[Index].ControllerOverride = Listener.InputNameClearingM(LoadList1.InputsList[Index].ControllerOverride);
                break;
        }
    }
    /// <summary>
    /// Loads one entry from saved preferences and writes it back. The raw pref string becomes the
    /// override, its decorated form goes to the listener, and the same raw string is saved again.
    /// The override is then cleaned and replaced by the default if it counts as unassigned.
    /// </summary>
    public void CallInputBindM(int Index, KeyBindingCanvasManagerScr.ControlModes Inputt, int SubIndex)
    {
        int NameIndex = 0;
        
            if (Index == 0 || Index == 1 || Index == 2 || Index == 3) { NameIndex = 0; }
            else if (Index == 4 || Index == 5 || Index == 6 || Index == 7) { NameIndex = 1; }
            else { NameIndex = Index - 6; }
        
        KeyBindingListBuilder LoadList1 = (KeyBindingListBuilder)OverInputScriptable;
        switch (Inputt)
        {
            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
                    LoadList1.InputsList[Index].KeyboardOverride = Listener.InputOverridePrefStringRetrieverM(NameIndex, Inputt, SubIndex);
                    Listener.ModifyInputViaIndexM(NameIndex, Inputt, Listener.InputNameDirtyM(LoadList1.InputsList[Index].KeyboardOverride, Inputt), SubIndex);
                    Listener.SetInputPrefM(NameIndex, LoadList1.InputsList[Index].KeyboardOverride, Inputt, SubIndex);
                    LoadList1.InputsList[Index].KeyboardOverride = Listener.InputNameClearingM(LoadList1.InputsList[Index].KeyboardOverride);
                    // The fallback runs after saving, so the preference can still hold an
                    // unassigned string while the asset shows the default.
                    if (CheckIfStringIsUnassignedM(LoadList1.InputsList[Index].KeyboardOverride)) { LoadList1.InputsList[Index].KeyboardOverride = LoadList1.InputsList[Index].KeyboardDefault; }                        
                    break;
            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                LoadList1.InputsList[Index].ControllerOverride = Listener.InputOverridePrefStringRetrieverM(NameIndex, Inputt, SubIndex);
                Listener.ModifyInputViaIndexM(NameIndex, Inputt, Listener.InputNameDirtyM(LoadList1.InputsList[Index].ControllerOverride, Inputt), SubIndex);
                Listener.SetInputPrefM(NameIndex, LoadList1.InputsList[Index].ControllerOverride, Inputt, SubIndex);
                LoadList1.InputsList[Index].ControllerOverride = Listener.InputNameClearingM(LoadList1.InputsList[Index].ControllerOverride);
                if (CheckIfStringIsUnassignedM(LoadList1.InputsList[Index].ControllerOverride)) { LoadList1.InputsList[Index].ControllerOverride = LoadList1.InputsList[Index].ControllerDefault; }
                break;
        }
    }
    /// <summary>
    /// Linear membership test over CombatCardinaliaIndexes that scans the whole list even after a
    /// match. For example, 22 always returns true, while 20 returns true only once the
    /// four-argument CallInputBindM has widened the list.
    /// </summary>
    bool CardinalIndexCheckingM(int ActtIndex)
    {
        bool DatResult = false;
        for (int i = 0; i < CombatCardinaliaIndexes.Count; i++)
        {
            if(ActtIndex == CombatCardinaliaIndexes[i])
            {
                DatResult = true;
            }
        }
            return DatResult;
    }
    /// <summary>
    /// Kind of entry being rebound in the four-argument CallInputBindM: Vectoria for entries 0 to
    /// 7, CombatCardinalia for entries in CombatCardinaliaIndexes, and None for the rest.
    /// </summary>
    public enum AddtisModing
    {
        Vectoria,
        CombatCardinalia,
        None
    }
    public enum Stickers
    {
        Left,
        Right,
        None
    }
    /// <summary>
    /// Applies a player-chosen binding string to one entry, saves it, then propagates it. For
    /// entries 0 to 7 whose new string contains "ick", the paired entry receives the
    /// opposite-direction string. For combat entries whose new key another combat entry already
    /// held, that entry receives this entry's previous key, so the two swap. SubIndex must follow
    /// the 1 to 4 pattern from WaiterRebinderMemoryM for the pairing to stay inside its group of
    /// four.
    /// </summary>
    public void CallInputBindM(int Index, KeyBindingCanvasManagerScr.ControlModes Inputt, int SubIndex , string SetInput)
    {
        // Rebuilt on every call, and the field keeps this nine-entry list afterwards, so later
        // checks from other methods include 20 and 21.
        CombatCardinaliaIndexes = new List<int> { 10, 12, 14, 16, 18, 22 , 30 , 20 , 21 };
        int NameIndex = 0;
        // Combat entry that will receive the swap. It starts as Index and is replaced by the first
        // conflicting entry found.
        int RobustIndex = 0;
        // Cleared when the combat swap must not happen; see the combat branch of each mode.
        bool AllowGo = true;
        AddtisModing Attelments = AddtisModing.None;
        // For combat entries this ends up holding the previous binding (the override, or the
        // default if the override is empty), which is handed to the conflicting entry.
        string Vectoria1 = "";
        if (Index == 0 || Index == 1 || Index == 2 || Index == 3) { NameIndex = 0; Attelments = AddtisModing.Vectoria; }
        else if (Index == 4 || Index == 5 || Index == 6 || Index == 7) { NameIndex = 1; Attelments = AddtisModing.Vectoria; }
        else { NameIndex = Index - 6; }//Index starts at 8.
        // No combat index lies between 0 and 7, so this never overrides a Vectoria classification.
        // For example, Index 12 becomes CombatCardinalia with NameIndex 6.
        if (CardinalIndexCheckingM(Index) == true)
        {
            Attelments = AddtisModing.CombatCardinalia;
            RobustIndex = Index;
        }
        KeyBindingListBuilder LoadList1 = (KeyBindingListBuilder)OverInputScriptable;
        
      if(Attelments == AddtisModing.Vectoria)
        {
            Vectoria1 = SetInput;
        }          
        
        switch (Inputt)
        {
            case KeyBindingCanvasManagerScr.ControlModes.Keyboard:
              if(Attelments == AddtisModing.CombatCardinalia)
                {
                    // Captured before the override is overwritten below, so it is the old key that
                    // the swap hands over.
                    Vectoria1 = LoadList1.InputsList[Index].KeyboardOverride;
                    if(Vectoria1 == "") { Vectoria1 = LoadList1.InputsList[Index].KeyboardDefault; }
                }
              
              if(Attelments != AddtisModing.CombatCardinalia)
              { 
                // Ordinary path: the override takes SetInput, the listener gets the decorated
                // form, the raw SetInput is saved, the asset keeps the cleaned form, and an
                // unassigned result falls back to the default.
                LoadList1.InputsList[Index].KeyboardOverride = SetInput; Listener.ModifyInputViaIndexM(NameIndex, Inputt, Listener.InputNameDirtyM(LoadList1.InputsList[Index].KeyboardOverride, Inputt), SubIndex);
                Listener.SetInputPrefM(NameIndex, LoadList1.InputsList[Index].KeyboardOverride, KeyBindingCanvasManagerScr.ControlModes.Keyboard, SubIndex);
                LoadList1.InputsList[Index].KeyboardOverride = Listener.InputNameClearingM(LoadList1.InputsList[Index].KeyboardOverride); 
                if (CheckIfStringIsUnassignedM(LoadList1.InputsList[Index].KeyboardOverride)) { LoadList1.InputsList[Index].KeyboardOverride = LoadList1.InputsList[Index].KeyboardDefault; }
              }
              else
              {
                    // The swap is blocked when no other combat entry's override matches SetInput
                    // in any compared form, or when the new key equals the previous one. The new
                    // key is stored either way.
                    if(!CheckOtherCombatCardinaliaExistingOverridesM(SetInput, Index, Inputt) || Vectoria1 == SetInput) { AllowGo = false; }
                      LoadList1.InputsList[Index].KeyboardOverride = SetInput;
                      Listener.ModifyInputViaIndexM(NameIndex, Inputt, Listener.InputNameDirtyM(LoadList1.InputsList[Index].KeyboardOverride, Inputt), SubIndex);
                      Listener.SetInputPrefM(NameIndex, LoadList1.InputsList[Index].KeyboardOverride, KeyBindingCanvasManagerScr.ControlModes.Keyboard, SubIndex);
                      LoadList1.InputsList[Index].KeyboardOverride = Listener.InputNameClearingM(LoadList1.InputsList[Index].KeyboardOverride);
                      if (CheckIfStringIsUnassignedM(LoadList1.InputsList[Index].KeyboardOverride)) { LoadList1.InputsList[Index].KeyboardOverride = LoadList1.InputsList[Index].KeyboardDefault; }                    
                }
                        
                switch (Attelments)
                {
                    case AddtisModing.None:
                        break;
                    case AddtisModing.Vectoria:
                        // Mirror step. Entry 0 with SubIndex 1 moves to entry 1 with SubIndex 2,
                        // and entry 3 with SubIndex 4 moves back to entry 2 with SubIndex 3.
                        // NameIndex is not recomputed, which fits because each pair stays within
                        // one group of four.
                        if(VectorStringCheckM(SetInput) == true)
                        {
                            // The "ick" test uses the raw SetInput, but the mirrored value starts
                            // from this entry's cleaned override, with Up and Down or k/Left and
                            // k/Right swapped.
                            SetInput = LoadList1.InputsList[Index].KeyboardOverride;
                            InputInverserM(ref SetInput);
                            ChangeBindIndexM(ref SubIndex, ref Index);
                            LoadList1.InputsList[Index].KeyboardOverride = SetInput;
                            Listener.ModifyInputViaIndexM(NameIndex, Inputt, Listener.InputNameDirtyM(LoadList1.InputsList[Index].KeyboardOverride, Inputt), SubIndex);
                            Listener.SetInputPrefM(NameIndex, LoadList1.InputsList[Index].KeyboardOverride, KeyBindingCanvasManagerScr.ControlModes.Keyboard, SubIndex);
                            LoadList1.InputsList[Index].KeyboardOverride = Listener.InputNameClearingM(LoadList1.InputsList[Index].KeyboardOverride);
                            if (CheckIfStringIsUnassignedM(LoadList1.InputsList[Index].KeyboardOverride)) { LoadList1.InputsList[Index].KeyboardOverride = LoadList1.InputsList[Index].KeyboardDefault; }
                    }
                        break;
                    case AddtisModing.CombatCardinalia:
                        // The conflict search compares the now-cleaned override against the other
                        // combat entries' defaults and overrides and stores the first hit in
                        // RobustIndex. Rebinding entry 12 to a key held by entry 16 gives entry 16
                        // the old key of entry 12 under name index 10. No unassigned fallback is
                        // applied to the entry that receives the key.
                        if (CheckOtherCombatCardinaliaOverridesM(LoadList1.InputsList[Index].KeyboardOverride, Index, Inputt, ref RobustIndex) && AllowGo)
                            {
                            Index = RobustIndex;
                            NameIndex = Index - 6;
                            LoadList1.InputsList[Index].KeyboardOverride = Vectoria1;
                            Listener.ModifyInputViaIndexM(NameIndex, Inputt, Listener.InputNameDirtyM(LoadList1.InputsList[Index].KeyboardOverride, Inputt), SubIndex);
                            Listener.SetInputPrefM(NameIndex, LoadList1.InputsList[Index].KeyboardOverride, KeyBindingCanvasManagerScr.ControlModes.Keyboard, SubIndex);
                            LoadList1.InputsList[Index].KeyboardOverride = Listener.InputNameClearingM(LoadList1.InputsList[Index].KeyboardOverride);
                        }
                        break;
                }
                break;
            case KeyBindingCanvasManagerScr.ControlModes.Controller:
                // Controller branch: the same steps as the keyboard branch, applied to the
                // controller fields.
                if (Attelments == AddtisModing.CombatCardinalia)
                {
                    Vectoria1 = LoadList1.InputsList[Index].ControllerOverride;
                    if (Vectoria1 == "") { Vectoria1 = LoadList1.InputsList[Index].ControllerDefault; }
                }
       
                
                if (Attelments != AddtisModing.CombatCardinalia)
                {
                    LoadList1.InputsList[Index].ControllerOverride = SetInput; Listener.ModifyInputViaIndexM(NameIndex, Inputt, Listener.InputNameDirtyM(LoadList1.InputsList[Index].ControllerOverride, Inputt), SubIndex);
                    Listener.SetInputPrefM(NameIndex, LoadList1.InputsList[Index].ControllerOverride, KeyBindingCanvasManagerScr.ControlModes.Controller, SubIndex);
                    LoadList1.InputsList[Index].ControllerOverride = Listener.InputNameClearingM(LoadList1.InputsList[Index].ControllerOverride);
                    if (CheckIfStringIsUnassignedM(LoadList1.InputsList[Index].ControllerOverride)) { LoadList1.InputsList[Index].ControllerOverride = LoadList1.InputsList[Index].ControllerDefault; }
                }
                else
                {
                    if (!CheckOtherCombatCardinaliaExistingOverridesM(SetInput, Index, Inputt) || Vectoria1 == SetInput) { AllowGo = false; }
                    LoadList1.InputsList[Index].ControllerOverride = SetInput;
                    Listener.ModifyInputViaIndexM(NameIndex, Inputt, Listener.InputNameDirtyM(LoadList1.InputsList[Index].ControllerOverride, Inputt), SubIndex);
                    Listener.SetInputPrefM(NameIndex, LoadList1.InputsList[Index].ControllerOverride, KeyBindingCanvasManagerScr.ControlModes.Controller, SubIndex);
                    LoadList1.InputsList[Index].ControllerOverride = Listener.InputNameClearingM(LoadList1.InputsList[Index].ControllerOverride);
                    if (CheckIfStringIsUnassignedM(LoadList1.InputsList[Index].ControllerOverride)) { LoadList1.InputsList[Index].ControllerOverride = LoadList1.InputsList[Index].ControllerDefault; }

                }

                switch (Attelments)
                    {
                        case AddtisModing.None:
                            break;
                        case AddtisModing.Vectoria:                        
                            if (VectorStringCheckM(SetInput) == true)
                            {
                                SetInput = LoadList1.InputsList[Index].ControllerOverride;
                                InputInverserM(ref SetInput);
                                ChangeBindIndexM(ref SubIndex, ref Index);
                                LoadList1.InputsList[Index].ControllerOverride = SetInput;
                                Listener.ModifyInputViaIndexM(NameIndex, Inputt, Listener.InputNameDirtyM(LoadList1.InputsList[Index].ControllerOverride, Inputt), SubIndex);
                                Listener.SetInputPrefM(NameIndex, LoadList1.InputsList[Index].ControllerOverride, KeyBindingCanvasManagerScr.ControlModes.Controller, SubIndex);
                                LoadList1.InputsList[Index].ControllerOverride = Listener.InputNameClearingM(LoadList1.InputsList[Index].ControllerOverride);
                                if (CheckIfStringIsUnassignedM(LoadList1.InputsList[Index].ControllerOverride)) { LoadList1.InputsList[Index].ControllerOverride = LoadList1.InputsList[Index].ControllerDefault; }
                            }
                            break;
                        case AddtisModing.CombatCardinalia:
                            
                            // Writes the swap flag to the Unity console on every controller combat
                            // rebind.
                            print(AllowGo);
                            if (CheckOtherCombatCardinaliaOverridesM(LoadList1.InputsList[Index].ControllerOverride, Index, Inputt, ref RobustIndex) && AllowGo)
                            {
                                Index = RobustIndex;
                                NameIndex = Index - 6;
                                LoadList1.InputsList[Index].ControllerOverride = Vectoria1;
                                Listener.ModifyInputViaIndexM(NameIndex, Inputt, Listener.InputNameDirtyM(LoadList1.InputsList[Index].ControllerOverride, Inputt), SubIndex);
                                Listener.SetInputPrefM(NameIndex, LoadList1.InputsList[Index].ControllerOverride, KeyBindingCanvasManagerScr.ControlModes.Controller, SubIndex);
                                LoadList1.InputsList[Index].ControllerOverride = Listener.InputNameClearingM(LoadList1.InputsList[Index].ControllerOverride);
                            }
                            break;
                    }
                break;
        }
        // Called once, after the main write and any mirror or swap write.
        Listener.ReassingAsset3M();
    }

    /// <summary>
    /// True when any combat entry other than SkipIndex has an override matching CheckString in one
    /// of the forms tried by the ListBuilder2M comparer. It stops at the first match and does not
    /// consult defaults.
    /// </summary>
    bool CheckOtherCombatCardinaliaExistingOverridesM(string CheckString , int SkipIndex , KeyBindingCanvasManagerScr.ControlModes Modest)
    {
        bool DatResult = false;
        for (int i = 0; i < CombatCardinaliaIndexes.Count; i++)
        {
            if (CombatCardinaliaIndexes[i] != SkipIndex)
            {
            DatResult = CheckIfStringMatchesAnyInputAlternativeOfListBuilder2M(CheckString, (KeyBindingListBuilder)OverInputScriptable , CombatCardinaliaIndexes[i], Modest);
            }
            if (DatResult)
            {
                break;
            }
        }
        return DatResult;
    }

    /// <summary>
    /// Like the check above, but it compares against both the default and the override of each
    /// other combat entry and reports the first match through FoundIndex. FoundIndex is left
    /// unchanged when nothing matches.
    /// </summary>
    bool CheckOtherCombatCardinaliaOverridesM(string CheckString, int SkipIndex, KeyBindingCanvasManagerScr.ControlModes Modest , ref int FoundIndex)
    {
        bool DatResult = false;
        for (int i = 0; i < CombatCardinaliaIndexes.Count; i++)
        {
            if (CombatCardinaliaIndexes[i] != SkipIndex)
            {
                DatResult = CheckIfStringMatchesAnyInputAlternativeOfListBuilderM(CheckString, (KeyBindingListBuilder)OverInputScriptable, CombatCardinaliaIndexes[i], Modest);
            }
            if(DatResult)
            {
                FoundIndex = CombatCardinaliaIndexes[i];
                break;
            }
        }
        return DatResult;
    }

    /// <summary>
    /// Tries eighteen pairings of forms and returns true on the first equality. Checker is used in
    /// six forms: raw, cleaned, decorated, and each of those with spaces added. The six are
    /// compared in three rounds against the entry's default and override for the given mode: as
    /// stored, then with spaces removed, then with spaces re-added to the spaceless strings.
    /// </summary>
    bool CheckIfStringMatchesAnyInputAlternativeOfListBuilderM(string Checker , KeyBindingListBuilder Lister , int Index  , KeyBindingCanvasManagerScr.ControlModes Modest)
    {
        bool DatResult = false;
        // Mode value 0 selects the keyboard fields and any other value selects the controller
        // fields. Keyboarded receives the default and Controllered the override.
        string Keyboarded = (int)Modest == 0 ? Lister.InputsList[Index].KeyboardDefault : Lister.InputsList[Index].ControllerDefault;
        string Controllered = (int)Modest == 0 ? Lister.InputsList[Index].KeyboardOverride : Lister.InputsList[Index].ControllerOverride;
            for (int w = 0; w < 18; w++)
            {
                string Dationed = "";

                switch (w)
                {
                    case 0:
                        Dationed = Checker;
                        break;
                    case 1:
                        Dationed = Listener.InputNameClearingM(Checker);
                        break;
                    case 2:
                        Dationed = Listener.InputNameDirtyM(Checker, Modest);
                        break;
                    case 3:
                        Dationed = AddSpacesToSentence(Checker, true);
                        break;
                    case 4:
                        Dationed = AddSpacesToSentence(Listener.InputNameClearingM(Checker), true);
                        break;
                    case 5:
                        Dationed = AddSpacesToSentence(Listener.InputNameDirtyM(Checker, Modest), true);
                        break;
                    case 6:
                        Dationed = Checker;
                        // These reassignments persist for the rest of the loop, so the third round
                        // adds spaces to the already spaceless strings: "Left Shift" becomes
                        // "LeftShift" here and "Left Shift" again later. A null stored string
                        // throws a NullReferenceException at this step.
                        Controllered = Controllered.Replace(" ", "");
                        Keyboarded = Keyboarded.Replace(" ", "");
            break;
                    case 7:
                        Dationed = Listener.InputNameClearingM(Checker);
                        break;
                    case 8:
                        Dationed = Listener.InputNameDirtyM(Checker, Modest);
                        break;
                    case 9:
                        Dationed = AddSpacesToSentence(Checker, true);
                        break;
                    case 10:
                        Dationed = AddSpacesToSentence(Listener.InputNameClearingM(Checker), true);
                        break;
                    case 11:
                        Dationed = AddSpacesToSentence(Listener.InputNameDirtyM(Checker, Modest), true);
                        break;
                    case 12:
                        Dationed = Checker;
                        Controllered = AddSpacesToSentence(Controllered, true);
                        Keyboarded = AddSpacesToSentence(Keyboarded, true);
                        break;
                    case 13:
                        Dationed = Listener.InputNameClearingM(Checker);
                        break;
                    case 14:
                        Dationed = Listener.InputNameDirtyM(Checker, Modest);
                        break;
                    case 15:
                        Dationed = AddSpacesToSentence(Checker, true);
                        break;
                    case 16:
                        Dationed = AddSpacesToSentence(Listener.InputNameClearingM(Checker), true);
                        break;
                    case 17:
                        Dationed = AddSpacesToSentence(Listener.InputNameDirtyM(Checker, Modest), true);
                        break;
                }

                // Each stored string is also tried in cleaned and decorated form, giving six
                // comparisons per step.
                if (Dationed == Keyboarded || Dationed == Controllered || Dationed == Listener.InputNameClearingM(Keyboarded) || Dationed == Listener.InputNameDirtyM(Keyboarded, Modest) || Dationed == Listener.InputNameClearingM(Controllered) || Dationed == Listener.InputNameDirtyM(Controllered, Modest))
                {
                    DatResult = true;
                    break;
                }
            }
        return DatResult;
    }

    /// <summary>
    /// Same eighteen-step comparison as above but against the override alone. The local Keyboarded
    /// holds the override for the chosen mode.
    /// </summary>
    bool CheckIfStringMatchesAnyInputAlternativeOfListBuilder2M(string Checker, KeyBindingListBuilder Lister, int Index, KeyBindingCanvasManagerScr.ControlModes Modest)
    {
        bool DatResult = false;
        string Keyboarded = (int)Modest == 0 ? Lister.InputsList[Index].KeyboardOverride : Lister.InputsList[Index].ControllerOverride;
        for (int w = 0; w < 18; w++)
        {
            
            string Dationed = "";

            switch (w)
            {
                case 0:
                    Dationed = Checker;
                    break;
                case 1:
                    Dationed = Listener.InputNameClearingM(Checker);
                    break;
                case 2:
                    Dationed = Listener.InputNameDirtyM(Checker, Modest);
                    break;
                case 3:
                    Dationed = AddSpacesToSentence(Checker, true);
                    break;
                case 4:
                    Dationed = AddSpacesToSentence(Listener.InputNameClearingM(Checker), true);
                    break;
                case 5:
                    Dationed = AddSpacesToSentence(Listener.InputNameDirtyM(Checker, Modest), true);
                    break;
                case 6:
                    Dationed = Checker;
                    Keyboarded = Keyboarded.Replace(" ", "");
                    break;
                case 7:
                    Dationed = Listener.InputNameClearingM(Checker);
                    break;
                case 8:
                    Dationed = Listener.InputNameDirtyM(Checker, Modest);
                    break;
                case 9:
                    Dationed = AddSpacesToSentence(Checker, true);
                    break;
                case 10:
                    Dationed = AddSpacesToSentence(Listener.InputNameClearingM(Checker), true);
                    break;
                case 11:
                    Dationed = AddSpacesToSentence(Listener.InputNameDirtyM(Checker, Modest), true);
                    break;
                case 12:
                    Dationed = Checker;
                    Keyboarded = AddSpacesToSentence(Keyboarded, true);
                    break;
                case 13:
                    Dationed = Listener.InputNameClearingM(Checker);
                    break;
                case 14:
                    Dationed = Listener.InputNameDirtyM(Checker, Modest);
                    break;
                case 15:
                    Dationed = AddSpacesToSentence(Checker, true);
                    break;
                case 16:
                    Dationed = AddSpacesToSentence(Listener.InputNameClearingM(Checker), true);
                    break;
                case 17:
                    Dationed = AddSpacesToSentence(Listener.InputNameDirtyM(Checker, Modest), true);
                    break;
            }

            if (Dationed == Keyboarded || Dationed == Listener.InputNameClearingM(Keyboarded) || Dationed == Listener.InputNameDirtyM(Keyboarded, Modest))
            {
                DatResult = true;
                break;
            }
        }
        return DatResult;
    }


    /// <summary>
    /// Inserts a space before an uppercase letter that follows a character that is neither a space
    /// nor uppercase: "LeftShift" becomes "Left Shift" and "F12Key" becomes "F12 Key". With
    /// preserveAcronyms, a run of capitals is split only before its last capital when a non-capital
    /// follows, so "ABCDef" becomes "ABC Def". Null, empty or whitespace-only text yields an empty
    /// string, and the first character is copied unchanged.
    /// </summary>
    public string AddSpacesToSentence(string text, bool preserveAcronyms)
    {
        if (string.IsNullOrWhiteSpace(text))
            return string.Empty;
        // Twice the length covers the largest result, a space before every character after the
        // first.
        System.Text.StringBuilder newText = new System.Text.StringBuilder(text.Length * 2);
        newText.Append(text[0]);
        for (int i = 1; i < text.Length; i++)
        {
            if (char.IsUpper(text[i]))
            if ((text[i - 1] != ' ' && !char.IsUpper(text[i - 1])) ||
            (preserveAcronyms && char.IsUpper(text[i - 1]) &&
            i < text.Length - 1 && !char.IsUpper(text[i + 1])))
            newText.Append(' ');
            newText.Append(text[i]);
        }
        return newText.ToString();
    }
    /// <summary>
    /// Single-value form of the pair step: 1 becomes 2 and 3 becomes 4, and anything else drops by
    /// one, so 2 becomes 1, 4 becomes 3 and 0 becomes -1.
    /// </summary>
    void ChangeBindIndexM(ref int Modder)
    {
        if(Modder == 1 || Modder == 3 )
        {
            Modder += 1;
        }
        else
        {
            Modder -= 1;
        }
    }
    /// <summary>
    /// Moves a sub index and an entry index by the same step, giving the partner entry within a
    /// group of four, as used by the Vectoria mirror step.
    /// </summary>
    void ChangeBindIndexM(ref int Modder , ref int Modds)
    {
        if (Modder == 1 || Modder == 3)
        {
            Modder += 1;
            Modds += 1;
        }
        else
        {
            Modder -= 1;
            Modds -= 1;
        }
    }

    /// <summary>
    /// Returns a copy with only the first matching rule applied, checked in the order Up, Down,
    /// k/Left, k/Right. Every occurrence of the matched text is replaced and matching is
    /// case-sensitive, so "UpDown" becomes "DownDown" and "up" is left unchanged.
    /// </summary>
    string InputInverserM(string ModString2)
    {
        string ModString = ModString2;
        if (ModString.Contains("Up"))
        {
            ModString = ModString.Replace("Up", "Down");
        }
        else if (ModString.Contains("Down"))
        {
            ModString = ModString.Replace("Down", "Up");
        }
        else if (ModString.Contains("k/Left"))
        {
            ModString = ModString.Replace("k/Left", "k/Right");
        }
        else if (ModString.Contains("k/Right"))
        {
            ModString = ModString.Replace("k/Right", "k/Left");
        }
        return ModString;
    }
    /// <summary>
    /// In-place form of the same rules, called by the Vectoria mirror step. A string containing
    /// none of the four texts is left unchanged.
    /// </summary>
    void InputInverserM(ref string ModString)
    {
        if (ModString.Contains("Up"))
        {
            ModString = ModString.Replace("Up", "Down");
        }
        else if (ModString.Contains("Down"))
        {
            ModString = ModString.Replace("Down", "Up");
        }
        else if (ModString.Contains("k/Left"))
        {
            ModString = ModString.Replace("k/Left", "k/Right");
        }
        else if (ModString.Contains("k/Right"))
        {
            ModString = ModString.Replace("k/Right", "k/Left");
        }
    }

    /// <summary>
    /// Case-sensitive substring test that decides whether a rebind of entries 0 to 7 is mirrored
    /// onto its pair.
    /// </summary>
    bool VectorStringCheckM( string CheckString)
    {
        bool DatResult = false;
        if(CheckString.Contains("ick") == true)
        {
            DatResult = true;   
        }
        return DatResult;
    }

    /// <summary>
    /// Full reset used by F11 and FirstBlankDefaultingM. Every entry for both modes returns to its
    /// default in the asset and in saved preferences, the listener reassigns its asset, and the
    /// reset sound plays. KeyBindingCanvasManagerScr.Instance must be set for the sound call.
    /// </summary>
    public void CallInputDefaultM()
    {
        KeyBindingListBuilder LoadList1 = (KeyBindingListBuilder)OverInputScriptable;
            for (int i = 0; i < LoadList1.InputsList.Count; i++)
            {
            var Subs = 0;
            if (i == 0) { Subs = 1; }
            if (i == 1) { Subs = 2; }
            if (i == 2) { Subs = 3; }
            if (i == 3) { Subs = 4; }
            if (i == 4) { Subs = 1; }
            if (i == 5) { Subs = 2; }
            if (i == 6) { Subs = 3; }
            if (i == 7) { Subs = 4; }
            ClearInputBindPrefSetM(i, KeyBindingCanvasManagerScr.ControlModes.Keyboard , Subs);
            ClearInputBindPrefSetM(i, KeyBindingCanvasManagerScr.ControlModes.Controller , Subs);
            }
        Listener.ReassingAssetM();       
        Trackingtong.PlayOneShotOnSecondary(KeyBindingCanvasManagerScr.Instance.DefaultSound);
    }
    /// <summary>
    /// Same reset as CallInputDefaultM but without writing saved preferences. It still plays the
    /// reset sound.
    /// </summary>
    public void CallInputInitialDefaultM()
    {
        KeyBindingListBuilder LoadList1 = (KeyBindingListBuilder)OverInputScriptable;
        for (int i = 0; i < LoadList1.InputsList.Count; i++)
        {
            var Subs = 0;
            if (i == 0) { Subs = 1; }
            if (i == 1) { Subs = 2; }
            if (i == 2) { Subs = 3; }
            if (i == 3) { Subs = 4; }
            if (i == 4) { Subs = 1; }
            if (i == 5) { Subs = 2; }
            if (i == 6) { Subs = 3; }
            if (i == 7) { Subs = 4; }
            ClearInputBindNoPrefSetM(i, KeyBindingCanvasManagerScr.ControlModes.Keyboard , Subs);
            ClearInputBindNoPrefSetM(i, KeyBindingCanvasManagerScr.ControlModes.Controller , Subs);
        }
        Listener.ReassingAssetM();
        Trackingtong.PlayOneShotOnSecondary(KeyBindingCanvasManagerScr.Instance.DefaultSound);
    }
    /// <summary>
    /// Treats the empty string, a single space, and "null" in three casings as unassigned. A null
    /// reference, or another casing such as "nULL", returns false.
    /// </summary>
    bool CheckIfStringIsUnassignedM(string CheckString)
    {
        bool DatResult = false;
        if(CheckString == "" || CheckString == " " || CheckString == "null" || CheckString == "Null" || CheckString == "NULL")
        {
            DatResult = true;
        }
        return DatResult;
    }
    /// <summary>
    /// Guard for F12: it is set when a press is handled and cleared once the key is up, so holding
    /// F12 toggles the canvas only once.
    /// </summary>
    bool LockCall;
    /// <summary>
    /// True when the canvas was last opened with F12; PauseFailsafeM leaves the canvas open in that
    /// case.
    /// </summary>
    public bool ForcedCall;
    void Update()
    {
        if (Keyboard.current != null && Keyboard.current.f12Key.wasPressedThisFrame && !LockCall)
        {
            LockCall = true;
            if(CanvasObjt.activeInHierarchy == false) { ForcedCall = true; }
            else { ForcedCall = false; }
            CanvasAblerM(!CanvasObjt.activeInHierarchy);
        }
        if (Keyboard.current == null || Keyboard.current.f12Key.isPressed == false)
        {
            LockCall = false;
        }
        // F11 resets all bindings to their defaults, saving them, only while the canvas is
        // showing.
        if (Keyboard.current != null && Keyboard.current.f11Key.wasPressedThisFrame && CanvasObjt.activeInHierarchy == true)
        {
            CallInputDefaultM();
        }
        // Both checks run every frame, including frames before the delayed boot pass has filled
        // the overrides.
        PauseFailsafeM();
        FirstBlankDefaultingM();
    }

    /// <summary>
    /// When entry 0's controller override is exactly empty, everything is reset to defaults.
    /// Because the reset copies defaults into overrides, it does not repeat once that default is
    /// non-empty. The asset must be set and hold at least one entry.
    /// </summary>
    void FirstBlankDefaultingM()
    {
        if (((KeyBindingListBuilder)OverInputScriptable).InputsList[0].ControllerOverride == "")
        {
            CallInputDefaultM();
        }
    }
    /// <summary>
    /// Hides the canvas when the player object found has a disabled PauseMenuScript and the canvas
    /// was not opened with F12. Nothing happens when no player or no such component is found. The
    /// player lookup runs up to three times per frame.
    /// </summary>
    void PauseFailsafeM()
    {
        if(Trackingtong.PlayerFindingMethod3() != null && Trackingtong.PlayerFindingMethod3().GetComponent<PauseMenuScript>())
        {
            if (Trackingtong.PlayerFindingMethod3().GetComponent<PauseMenuScript>().enabled == false && ForcedCall == false)
            {
                LockCall = false;
                ForcedCall = false;
                CanvasAblerM(false);
            }
        }   
        
    }

    public bool ExtractInputs;

    void BaseExtractingM()
    {
        
    }

}
