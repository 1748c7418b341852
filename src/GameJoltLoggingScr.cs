/*
 * Shows a login overlay in GameJolt builds: when enabled without internet or on another build, it
 * closes at once and hands control back to the main menu. Otherwise UberM, called each Update,
 * steps OverState through a background fade-in, a panel fade-in, keyboard entry of the user name
 * and key, and the matching fade-outs. OnGUI draws with the three GuiColor fields whose alphas
 * those fades drive. Enter signs in through the GameJolt API, and Escape starts the fade-out.
 * Every fade shares VelHolder.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;
using GameJolt.API;
using GameJolt.API.Objects;

public class GameJoltLoggingScr : MonoBehaviour {

 #region Variables

  #region Publics

    public MainMenuScript MenuScr;

    /// <summary>
    /// GuiColor1 tints the full-screen background, GuiColor2 the panel and GuiColor3 the buttons
    /// and messages; Awake zeroes their alphas so the overlay starts invisible.
    /// </summary>
    public Color  GuiColor1 =Color.white;

    public Color  GuiColor2 =Color.white;
    
    public Color  GuiColor3 =Color.white;

   #region Stringers

    /// <summary>
    /// LoggingUser and LoggingKey hold the raw typed text, while the Visual fields hold the cropped
    /// display strings with the blinking cursor.
    /// </summary>
    public string LoggingUser;
    
    public string LoggingKey;
    
    public string VisualLoggingUser;
    
    public string VisualLoggingKey;

    public int MaxVisualChars;
   #endregion 

   #region Numerics

     public float FadeSpeed;

     [Range(0,1)]
     public float BgOppacity;
    
     /// <summary>
     /// Toggled every InputBlinkTime seconds by TextBlinkingM and read by VisualTextCropperM to
     /// show or hide the cursor.
     /// </summary>
     bool Blinked;

     float BlinkTimeHolder;

     public float InputBlinkTime;

   #endregion

   #region Referenciales

    /// <summary>
    /// Recomputed every Update by ScreenMatrixAdjuster and applied in OnGUI to everything except
    /// the full-screen background.
    /// </summary>
    Matrix4x4 Matrixt;

    public Texture2D Filtert;

    public Texture2D PcLogScreen;
    
    public Texture2D ControlLogScreen;

    public Rect InputBgRect;

    public GUIStyle OverScreenStyle;

    public GUIStyle PerSlateScreenStyle;

    public Rect UserButtonRect;

    public Rect KeyButtonRect;

    public string WrongMessageText;

    public Rect WrongMessageRect;

    public GUIStyle MessageStyle;


   #endregion   

  #endregion

  #region Privates

    PlayerTrackingFunctions Trackingtong= new PlayerTrackingFunctions();

  #endregion

  #region States

    Vector2 InputValue;

    /// <summary>
    /// Smoothing velocity shared by all fades; it is reset to 0 when a fade finishes and in
    /// BootMeM, so a new fade does not inherit the previous one's speed.
    /// </summary>
    float VelHolder;

   #region Enumerado

    public enum OverStaters{
      Inactive,
      BgFadingIn,
      ObjtsFadingIn,
      AtUsing,
      ObjtsFadingOut,
      BgFadingOut
    }

    public enum SelectionStates{
      Null,
      WrittingUser,
      WrittingKey
    }

    public enum MessagesStates{
      None,
      WrongUser,
      WrongKey
    }

    public enum InputStates{
     None,
     InputUser,
     QuitInput
    }

   #endregion

   #region Intrinsicos

    public OverStaters OverState;

    public SelectionStates SelectionState;

    public MessagesStates MessageState;
    
    public InputStates InputState;

   #endregion

  #endregion

 #endregion

 #region Methods

  void Awake(){
   GuiColor1.a=0;
   GuiColor2.a=0;
   GuiColor3.a=0;
  }

  void OnEnable(){

   if (Application.internetReachability==NetworkReachability.NotReachable){
    EndMeM();}
  
  else{
    bool Dummy=false;

   // The ref argument is required by the call, but its result is not used here.
   if (Trackingtong.FindRunningBuildM(ref Dummy)!=ApiSelektorScr.Platforms.GamejoltBuild){
    EndMeM();}

  else{
    BootMeM();}}
  }


void BootMeM(){
  Cursor.visible=true;
  VelHolder=0;
  Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
  SelectionState=SelectionStates.Null;
  MessageState=MessagesStates.None; 
  OverState=OverStaters.BgFadingIn;
}

/// <summary>
/// Hides the cursor, sets the menu back to AwaitingInput and deactivates this object, ending both
/// Update and OnGUI.
/// </summary>
void EndMeM(){
   Cursor.visible=false;
  MenuScr.CurrStarter=MainMenuScript.StarterStaters.AwaitingInput;
  gameObject.SetActive(false);
}

  #region Update

   void Update(){
     UberM();
   }

   #region UI Position Handler

    void OnGUI() {

      bool Dummop=true;
      // The background is drawn with the identity matrix so it covers the whole screen in pixels;
      // the scaled matrix is applied after it for the panel.
      GUI.matrix= Matrix4x4.identity;
      
      GUI.color= GuiColor1;
    
      GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), Filtert);
      
      GUI.matrix= Matrixt;
      GUI.color= GuiColor2;
      
      //Controller Case
      bool Dummp= Trackingtong.CheckBoolIfControllerConnectedM();
      
      if (!Dummp){
        GUI.DrawTexture(Trackingtong.CenteredRectTurnerM(InputBgRect), PcLogScreen);
      }
     
     else if (Dummp==Dummop){
       GUI.DrawTexture(Trackingtong.CenteredRectTurnerM(InputBgRect), ControlLogScreen);
      }
 
      GUI.color= GuiColor3;
      bool Held=false;
      bool Temped=false;

      // A left click that hits neither button clears the selection, so clicking empty space stops
      // typing.
      if (Mouse.current.leftButton.wasPressedThisFrame){
       Held=true;
      }
      
       if (GUI.Button(Trackingtong.CenteredRectTurnerM(UserButtonRect), VisualLoggingUser, PerSlateScreenStyle)){
         Temped=true;
         SelectionState=SelectionStates.WrittingUser;
       }

       if (GUI.Button(Trackingtong.CenteredRectTurnerM(KeyButtonRect), VisualLoggingKey, PerSlateScreenStyle)){
         Temped=true;
         SelectionState=SelectionStates.WrittingKey;
       }
       
       if ((Held)&&(!Temped)){
         SelectionState=SelectionStates.Null;}

         // Only WrongUser has a label to draw; WrongKey shows nothing.
         if (MessageState!=MessagesStates.None){
          switch (MessageState){

           case MessagesStates.WrongUser:{
            GUI.Label(Trackingtong.CenteredRectTurnerM(WrongMessageRect), WrongMessageText, MessageStyle);
           }
           break;
          }
         }
    }
  #endregion

   #region Uber Method

   void UberM(){
     Trackingtong.ScreenMatrixAdjuster(ref Matrixt);

   switch (OverState){

     case OverStaters.BgFadingIn:{

      bool Dummy=MakeColorAlphaM(ref GuiColor1,BgOppacity);

      if (Dummy){
       OverState=OverStaters.ObjtsFadingIn;
     }
   }
   break;

     case OverStaters.ObjtsFadingIn:{
     // GuiColor3 copies the panel alpha before and after each fade step, so the buttons and text
     // fade in step with the panel.
     GuiColor3.a=GuiColor2.a;
     bool Dummy=MakeColorAlphaM(ref GuiColor2,1);

     if (Dummy){
      GuiColor3.a=GuiColor2.a;
      // The user field is selected as soon as the panel is fully visible.
      SelectionState=SelectionStates.WrittingUser;
      OverState=OverStaters.AtUsing;
     }
   }
   break;

   case OverStaters.AtUsing:{
     AtUsingM();
   }
   break;

    case OverStaters.ObjtsFadingOut:{
     GuiColor3.a=GuiColor2.a;
     bool Dummp = MakeColorAlphaM(ref GuiColor2,0);

     if (Dummp){
       GuiColor3.a=GuiColor2.a;
       OverState=OverStaters.BgFadingOut;
     }
    }
    break;

     case OverStaters.BgFadingOut:{
      
      bool Dummy=MakeColorAlphaM(ref GuiColor1,0);
      
      if (Dummy){
         EndMeM();
         return;
       }
    }
    break;
   }
  }

    #region At Using Method

     /// <summary>
     /// Order matters here: the cursor blink, this frame's key event and the display text are
     /// updated before typing is applied. Escape fades out, and Enter signs in; if both are pressed
     /// in one frame, Enter wins because it is checked last.
     /// </summary>
     void AtUsingM(){
      TextBlinkingM();
      OverInputDetectM();
      TextShowingSelectM();
      InputtingM();

     switch(InputState){

      case InputStates.QuitInput:{
         MakeFadeOutM();
      }
      break;

      case InputStates.None:{
       return;
      }

      case InputStates.InputUser:{
       UserInputtingM();
      }
      break;
    }
    }

     void UserInputtingM(){
      if (Keyboard.current.enterKey.wasPressedThisFrame){
        DoLoggingM();
      }
     }

     /// <summary>
     /// On success, the overlay closes. On failure, MessageState becomes WrongUser so OnGUI shows
     /// the error text until the overlay is reopened.
     /// </summary>
     void DoLoggingM(){

      new User(LoggingUser, LoggingKey).SignIn((signInSuccess) => {
         if (signInSuccess){
            EndMeM();
         }

         else{
         
         MessageState=MessagesStates.WrongUser;
         }
      }, (userFetchedSuccess) => { }, false);
     }

    #region Input Detection

     void InputtingM(){

      // Tab swaps between the two fields; with nothing selected it has no effect.
      if (Keyboard.current.tabKey.wasPressedThisFrame){
       switch (SelectionState){
        
       case SelectionStates.WrittingUser:{
        SelectionState=SelectionStates.WrittingKey;
       }
       break;
       
       case SelectionStates.WrittingKey:{
       SelectionState=SelectionStates.WrittingUser;
       }
       break;
       }
      }

      switch (SelectionState){

       case SelectionStates.WrittingUser:{
        InputItM(ref LoggingUser);
        DeleteDetectM(ref LoggingUser);
       }
       break;

       case SelectionStates.WrittingKey:{
        InputItM(ref LoggingKey);
        DeleteDetectM(ref LoggingKey);
       }
       break;
      }
     }

     /// <summary>
     /// Adds the character typed this frame when backspace, tab, right Alt and Enter are
     /// not down, so a key held across frames is added once.
     /// </summary>
     void InputItM(ref string Modder){
       if (!Keyboard.current.backspaceKey.isPressed &&!Keyboard.current.tabKey.isPressed &&!Keyboard.current.rightAltKey.isPressed && !Keyboard.current.enterKey.isPressed){
         Modder+= Trackingtong.RetrieveLastCharM();
       }
     }

     /// <summary>
     /// Removes one character per Backspace press; an empty string is left unchanged.
     /// </summary>
     void DeleteDetectM( ref string Modder){
      
       if (Keyboard.current.backspaceKey.wasPressedThisFrame){
          if (Modder.Length > 0){
           Modder= Modder.Substring(0, Modder.Length - 1);
         }
       }
     }
    #endregion

    #region Text Management

     void TextShowingSelectM(){
       switch (SelectionState){
        
       case SelectionStates.Null:{
         VisualLoggingUser= VisualTextCropperM(LoggingUser, false);
         VisualLoggingKey= VisualTextCropperM(LoggingKey, false);
       }
       break;
       
       case SelectionStates.WrittingUser:{
         VisualLoggingUser= VisualTextCropperM(LoggingUser, true);
         VisualLoggingKey= VisualTextCropperM(LoggingKey, false);
       }
       break;
       
       case SelectionStates.WrittingKey:{
         VisualLoggingUser= VisualTextCropperM(LoggingUser, false);
         VisualLoggingKey= VisualTextCropperM(LoggingKey, true);
       }
       break;
       }
     }

     /// <summary>
     /// Text longer than MaxVisualChars is cut and gets "..." with no cursor. For example, with a
     /// limit of 10, a 14-character name shows its first 10 characters plus "...". Shorter text
     /// gets "_" appended only while being edited and during the visible blink phase.
     /// </summary>
     string VisualTextCropperM(string RealString, bool Inputting){
       string Dummy="";

       if (RealString.Length> MaxVisualChars){  
           Dummy= RealString.Substring(0, MaxVisualChars)+"...";  
       }

       else{
        Dummy=RealString;

      if (Inputting){
        if(Blinked){
         Dummy+="_";}
       }
      }
     return Dummy;
     }

     void TextBlinkingM(){
        if (Time.time > BlinkTimeHolder){
        Blinked=!(Blinked);
        BlinkTimeHolder=Time.time + InputBlinkTime;
       } 
      }

    #endregion

    #region Gui And Text OverInput Detection

     /// <summary>
     /// InputState is reset to None every frame, so Quit and InputUser last only for the frame
     /// their key was pressed.
     /// </summary>
     void  OverInputDetectM(){
      bool quit=true;
      InputState=InputStates.None;

      bool Dummy= Trackingtong.CheckBoolIfControllerConnectedM();   
    
       if (!Dummy){
         if (Keyboard.current.escapeKey.wasPressedThisFrame){
          InputState=InputStates.QuitInput;
         }
        
        if (Keyboard.current.enterKey.wasPressedThisFrame){  
         InputState=InputStates.InputUser;
        }
       }
      else if (Dummy==quit){

       if (Keyboard.current.escapeKey.wasPressedThisFrame){
          InputState=InputStates.QuitInput;
         }
        
        if (Keyboard.current.enterKey.wasPressedThisFrame){  
         InputState=InputStates.InputUser;
        }
      } 
     }
    #endregion

    #region Fade out

     /// <summary>
     /// Clearing the display strings blanks the buttons before the panel fades away.
     /// </summary>
     void MakeFadeOutM(){
       VisualLoggingKey="";
       VisualLoggingUser="";
       OverState=OverStaters.ObjtsFadingOut;
     }

    #endregion

   #endregion

    #region Color Alpha Management

     /// <summary>
     /// SmoothDamp moves alpha toward Target, with FadeSpeed as the smoothing time. Once alpha is
     /// within 0.01 of the target, it snaps to the exact value and returns true; for example, 0.495
     /// heading to 0.5 snaps to 0.5.
     /// </summary>
     bool MakeColorAlphaM (ref Color Colort, float Target){
       bool Dummy= false;

       Colort.a=Mathf.SmoothDamp(Colort.a, Target, ref VelHolder, FadeSpeed);
      
       if(( Colort.a >= Target-0.01f)&&(Colort.a <= Target+0.01f)) {
         VelHolder=0;
         Colort.a=Target;
         Dummy=true;
      }
       return Dummy;
     }
    #endregion

  #endregion

  #endregion

 #endregion
}
