/*
 * Serializable record for one line of dialog. It holds who speaks, up to three text lines, and the
 * trigger points, objects, sounds, expressions, arrows, camera shakes and zoom that go with that
 * line. The copy constructor builds a new entry from an existing one, field by field.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DialogBuilder
{
    /// <summary>
    /// Every SoundDetectTypes field defaults to None except CrowdCheerPoint, which defaults to
    /// NoneFix.
    /// </summary>
    public DialogScript.SoundDetectTypes AblingPoint = DialogScript.SoundDetectTypes.None;
    public DialogScript.SoundDetectTypes DisablingPoint = DialogScript.SoundDetectTypes.None;
    public List<DialogLineColorChangerBuilder> FirstLineColorChangers = new List<DialogLineColorChangerBuilder>();
    public List<DialogLineColorChangerBuilder> SecondLineColorChangers = new List<DialogLineColorChangerBuilder>();
    public List<DialogLineColorChangerBuilder> ThirdLineColorChangers = new List<DialogLineColorChangerBuilder>();
    public DialogScript.SoundDetectTypes SoundsType = DialogScript.SoundDetectTypes.None;
    public DialogScript.SoundDetectTypes ExpressionPoint = DialogScript.SoundDetectTypes.None;
    public Vector3 ExpressionOffset = Vector3.zero;
    public DialogScript.SoundDetectTypes ItemThrowPoint = DialogScript.SoundDetectTypes.None;
    public DialogScript.SoundDetectTypes ArrowPoint = DialogScript.SoundDetectTypes.None;
    public DialogScript.SoundDetectTypes LookMovePoint = DialogScript.SoundDetectTypes.None;
    public DialogScript.SoundDetectTypes CrowdCheerPoint = DialogScript.SoundDetectTypes.NoneFix;
    public DialogScript.SoundDetectTypes ZoomPoint = DialogScript.SoundDetectTypes.None;
    public DialogScript.LetteringTypes LetteringType;
    public int Number;
    public int Icon;
    public string Name;
    public string Line1;
    public string Line2;
    public string Line3;
    public Explore_Movement.InteractingStates InterState;
    public bool TurnsArround;
    public DialogScript.LookAtPoints LookAtDir;
    public GameObject[] AblingObjts;
    public GameObject[] DisablingObjts;
    public AudioClip[] Sounds;
    public DialogScript.ExpressionIcons Expression;
    public GameObject ExpressionObjt;
    public DialogScript.TalkIconOffsets ExpressionPreOffset;
    public DialogScript.CameraLineShakeModes FirstLineShake;
    public DialogScript.CameraLineShakeModes SecondLineShake;
    public DialogScript.CameraLineShakeModes ThirdLineShake;
    public DialogScript.DialogBellaModes BellaMode;
    public Component ToSpawnItem;
    public GameObject TalkerObjt;
    public DialogScript.SpeakerObjtForms TalkerForm;
    public DialogScript.TalkIconOffsets IconOffset;
    public GameObject PointAtObjt;
    public Vector2 PointAtOffset;
    public DialogScript.ArrowModes ArrowAction;
    public GameObject LookAtObjt;
    public DialogScript.MoveEndModes EndMoveType;
    public DialogScript.ZoomModes ZoomMode;
    public float ZoomValue;

    /// <summary>
    /// Copies from Baser, which must not be null. EndMoveType, ZoomMode, ZoomValue and ZoomPoint
    /// are not copied, so they keep their defaults: ZoomPoint stays None and the others hold their
    /// zero values.
    /// </summary>
    public DialogBuilder(DialogBuilder Baser)
    {
        // Set to Small whatever Baser holds.
        this.LetteringType = DialogScript.LetteringTypes.Small;
        this.Number = Baser.Number;
        this.Icon = Baser.Icon;
        this.Name = Baser.Name;
        this.Line1 = Baser.Line1;
        this.Line2 = Baser.Line2;
        this.Line3 = Baser.Line3;
        this.InterState = Baser.InterState;
        this.TurnsArround = Baser.TurnsArround;
        this.LookAtDir = Baser.LookAtDir;
        this.AblingPoint = Baser.AblingPoint;
        // Arrays and lists are shared by reference, not cloned: adding to FirstLineColorChangers
        // on the copy also changes Baser's list.
        this.AblingObjts = Baser.AblingObjts;
        this.DisablingPoint = Baser.DisablingPoint;
        this.DisablingObjts = Baser.DisablingObjts;
        this.FirstLineColorChangers = Baser.FirstLineColorChangers;
        this.SecondLineColorChangers = Baser.SecondLineColorChangers;
        this.ThirdLineColorChangers = Baser.ThirdLineColorChangers;
        this.SoundsType = Baser.SoundsType;
        this.Sounds = Baser.Sounds;
        this.ExpressionPoint = Baser.ExpressionPoint;
        this.Expression = Baser.Expression;
        this.ExpressionObjt = Baser.ExpressionObjt;
        // Vector fields such as ExpressionOffset and PointAtOffset are structs, so unlike the
        // arrays and lists the copy gets its own values.
        this.ExpressionOffset = Baser.ExpressionOffset;
        this.ExpressionPreOffset = Baser.ExpressionPreOffset;
        this.FirstLineShake = Baser.FirstLineShake;
        this.SecondLineShake = Baser.SecondLineShake;
        this.ThirdLineShake = Baser.ThirdLineShake;
        this.BellaMode = Baser.BellaMode;
        this.ItemThrowPoint = Baser.ItemThrowPoint;
        this.ToSpawnItem = Baser.ToSpawnItem;
        this.TalkerObjt = Baser.TalkerObjt;
        this.TalkerForm = Baser.TalkerForm;
        this.IconOffset = Baser.IconOffset;
        this.ArrowPoint = Baser.ArrowPoint;
        this.PointAtObjt = Baser.PointAtObjt;
        this.PointAtOffset = Baser.PointAtOffset;
        this.ArrowAction = Baser.ArrowAction;
        this.LookAtObjt = Baser.LookAtObjt;
        this.LookMovePoint = Baser.LookMovePoint;
        this.CrowdCheerPoint = Baser.CrowdCheerPoint;
    }

}
