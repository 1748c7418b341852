/*
 * Spawns a pooled thunder sprite at a random offset around the player, with a random rotation,
 * flip, alpha, clip and sound, then blanks and recycles itself when its animation completes.
 * References are cached on first enable, keyed on PlayerS being null.
 */
using System.Collections.Generic;
using UnityEngine;


public class BurstThunderFabScr : MonoBehaviour
{
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public List <FloatsBuilder> Values = new List<FloatsBuilder>();
    private GameObject PlayerS;
    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Minator;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public string BlankSpriteName;
    public AudioClip[] SoundEffects;
    void OnEnable()
    {
        if(PlayerS == null) {
            Spritter = GetComponent<tk2dSprite>();
            Minator = GetComponent<tk2dSpriteAnimator>();
            PlayerS = Trackingtong.PlayerFindingMethod3();
        }
        Spritter.SetSprite(BlankSpriteName);
        transform.position = PlayerS.transform.position;
        // The offset is x within ±Values[0], y within [Values[1], Values[2]], and Values[3] toward
        // negative z.
        transform.position += new Vector3(UnityEngine.Random.Range(-Values[0].ParamValue, Values[0].ParamValue), UnityEngine.Random.Range(Values[1].ParamValue, Values[2].ParamValue), -Values[3].ParamValue);
        // Bolts left of or level with the player tilt within 75 degrees of the default angle.
        // Those to the right get 105 to 255 degrees, about half a turn around.
        if(transform.position.x <= PlayerS.transform.position.x) {
            transform.rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(-75f, 75f));
        } else {
            transform.rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(105f, 255f));
        }
        // Range(0,10000) yields 0..9999, so FlipX is false for 5001 of the 10000 outcomes.
        if(UnityEngine.Random.Range(0,10000) <= 5000) {
            Spritter.FlipX = false;
        } else {
            Spritter.FlipX = true;
        }
        Spritter.color = new Color(Spritter.color.r, Spritter.color.g, Spritter.color.b, UnityEngine.Random.Range(Values[4].ParamValue, Values[5].ParamValue));
        Minator.Play(Anims[UnityEngine.Random.Range(0, Anims.Count)].Text);
        Trackingtong.PlayOneShotOnSecondary(SoundEffects[UnityEngine.Random.Range(0, SoundEffects.Length)]);
    }

    // Update is called once per frame
    void Update()
    {
        // The completion callback is reassigned every frame. When the clip ends, PlayerDelgator
        // sets the blank sprite and then recycles the object.
        Minator.AnimationCompleted = PlayerDelgator;
    }
    void PlayerDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper) {
        Spritter.SetSprite(BlankSpriteName);
        ObjectPool.Recycle<Transform>(transform);
    }


}
