/*
 * Drives the particles of a pooled burst effect. OnEnable restarts the base systems and silences
 * the twinkle systems. PlayBeatParticler starts the twinkles during a burst. Update watches the
 * player until the burst ends, then stops the base systems and recycles the object after
 * AfterBurstTime seconds.
 */
using UnityEngine;

public class BurstKiFabManagerScr : MonoBehaviour
{
    public enum Staters
    { 
        Active,
        AwaitingRecicle
    }

    public ParticleSystem[] BaseSystems;
    public ParticleSystem[] TwinkleSystem;
    private Explore_Movement Explorer;
    public float AfterBurstTime;
    private float MaxTimeHolder;
    public Staters CurrState;

    /// <summary>
    /// Runs on every reuse from the pool, so each activation starts with cleared systems.
    /// </summary>
    private void OnEnable()
    {
        if (Explorer == null)
        {
            Explorer = GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();
        }

        for (int i = 0; i < BaseSystems.Length; i++)
        {
            BaseSystems[i].Stop();
            BaseSystems[i].Clear();
            BaseSystems[i].Play();
        }

        for (int i = 0; i < TwinkleSystem.Length; i++)
        {
            TwinkleSystem[i].Stop();
            TwinkleSystem[i].Clear();
        }

        CurrState = Staters.Active;
    }


    // Update is called once per frame
    void Update()
    {
        switch (CurrState)
        {
            case Staters.Active:
                ActiverM();
                break;

            case Staters.AwaitingRecicle:
                AfterBursterM();
                break;
        }
    }

    public void PlayBeatParticler()
    {
        // Twinkle systems that are already playing are left alone, so repeated calls do not
        // restart them.
        if (CurrState == Staters.Active && Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting)
        {
            for (int i = 0; i < TwinkleSystem.Length; i++)
            {
                if(TwinkleSystem[i].isPlaying == false)
                {
                    TwinkleSystem[i].Play();
                }
            }
        }
    }

    private void AfterBursterM()
    {
        if (Time.time > MaxTimeHolder)
        {
            ObjectPool.Recycle(transform);
        }
    }

    private void ActiverM()
    {
        tk2dSpriteAnimator Temp = Explorer.gameObject.GetComponent<tk2dSpriteAnimator>();
        // Because && binds tighter than ||, the effect ends either when the player leaves
        // Fighting, or when the state is neither Bursting nor ManualControl while one of the first
        // two animations plays.
        if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting && Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.ManualControl 
            && (Temp.IsPlaying(Explorer.Anims[0].Text) == true || Temp.IsPlaying(Explorer.Anims[1].Text) == true) || Explorer.Over_State != Explore_Movement.Player_States.Fighting)
        {
            for (int i = 0; i < BaseSystems.Length; i++)
            {
                BaseSystems[i].Stop();
            }
            // Stop halts emission, and this wait gives the remaining particles time before the
            // object is recycled.
            MaxTimeHolder = Time.time + AfterBurstTime;
            CurrState = Staters.AwaitingRecicle;
        }
    }

}
