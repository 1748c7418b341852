/*
 * Moves a battle-menu highlight onto the icon the player has selected, and swaps the menu icons'
 * sprites to match the current input device. Each frame, Update first calls IconsSetterMethod.
 * That method reads Mover.CurrentInput and Mover.Fight_States to choose keyboard or controller
 * sprite names. Update then reads Mover's selection enums and places the highlight over a scene
 * object found by name. The script only reads Mover's state and never changes it.
 */
using UnityEngine;

public class Highlight_Mover : MonoBehaviour {
	/// <summary>
	/// Supplies the fight state, the selected menu entries and the active input device. It is read
	/// every frame, so it must be assigned before the first Update.
	/// </summary>
	public Explore_Movement Mover;
	/// <summary>
	/// Sprite names in the icons' tk2d collection, one per device. Each is passed to SetSprite and
	/// compared with CurrentSprite.name, so it must match a sprite name exactly.
	/// </summary>
	public string ControllerAttack;
	public string KeyboardAttack;
	public string ControllerPotion;
	public string KeyboardPotion;
	public string ControllerRun;
	public string KeyboardRun;
	public string ControllerTalk;
	public string KeyboardTalk;
	/// <summary>
	/// The Off names replace the normal Potion and Run sprites while the attack submenu is open.
	/// </summary>
	public string ControllerPotionOff;
	public string KeyboardPotionOff;
	public string ControllerRunOff;
	public string KeyboardRunOff;
	public string ControllerSword;
	public string KeyboardSword;
	public string ControllerSling;
	public string KeyboardSling;
	public string ControllerHammer;
	public string KeyboardHammer;
	/// <summary>
	/// Sprites whose image IconsSetterMethod replaces. PotionIcon and RunIcon are shared by both
	/// menus, so they switch between their normal and Off names.
	/// </summary>
	public tk2dSprite AttackIcon;
	public tk2dSprite PotionIcon;
	public tk2dSprite RunIcon;
    public tk2dSprite TalkIcon;
    public tk2dSprite SwordIcon;
	public tk2dSprite HammerIcon;
	public tk2dSprite SlingIcon;
    

    void Start() {
		
	}
	
	/// <summary>
	/// Sprites are set before the highlight moves, so both reflect the same frame's state.
	/// </summary>
	void Update() {
		IconsSetterMethod();

		// Fight states other than Selecting and Attacking leave the highlight where it last was,
		// at its last size.
		switch (Mover.Fight_States) {
		case Explore_Movement.Fighting_States.Selecting:
			// The main menu uses a larger highlight than the attack submenu (0.16 against 0.108).
			transform.localScale = new Vector3 (0.16f,0.16f,0.16f);

			switch (Mover.Battle_HUD_Select) {
			case Explore_Movement.Battle_HUD_Objects.Attack:
				// The icon is looked up by its object name every frame, so the scene object must
				// keep exactly this name. Only x and y are copied, which keeps the highlight's own
				// z depth in front of the icons.
				Vector3 AttackPos = GameObject.Find ("Attack Icon").transform.position;
				transform.position = new Vector3 (AttackPos.x, AttackPos.y, transform.position.z);
				break;
			case Explore_Movement.Battle_HUD_Objects.Potion:
				Vector3 PotionPos = GameObject.Find ("Potion Icon").transform.position;
				transform.position = new Vector3 (PotionPos.x, PotionPos.y, transform.position.z);
				break;
			case Explore_Movement.Battle_HUD_Objects.Run:
				Vector3 RunPos = GameObject.Find ("Run Icon").transform.position;
				transform.position = new Vector3 (RunPos.x, RunPos.y, transform.position.z);
				break;
			default: break;
			}

			break;
		case Explore_Movement.Fighting_States.Attacking:
			transform.localScale = new Vector3 (0.108f, 0.108f, 0.108f);
			// In the attack submenu, the highlight follows Attack_HUD_Select over the Sword,
			// Hammer and Slingshot icon objects, again found by name.
			switch (Mover.Attack_HUD_Select) {
			case Explore_Movement.Attack_HUD_Objects.Sword:
				Vector3 SwordPos = GameObject.Find ("Sword Icon").transform.position;
				transform.position = new Vector3 (SwordPos.x, SwordPos.y, transform.position.z);
				break;
			case Explore_Movement.Attack_HUD_Objects.Hammer:
				Vector3 HammerPos = GameObject.Find ("Hammer Icon").transform.position;
				transform.position = new Vector3 (HammerPos.x, HammerPos.y, transform.position.z);
				break;
			case Explore_Movement.Attack_HUD_Objects.Slingshot:
				// The scene object is named Slingshot Icon, matching the enum value rather than
				// the SlingIcon field.
				Vector3 SlingshotPos = GameObject.Find ("Slingshot Icon").transform.position;
				transform.position = new Vector3 (SlingshotPos.x, SlingshotPos.y, transform.position.z);
				break;
			default: break;
			}

			break;
		}
	}

	/// <summary>
	/// Sets every icon of the open menu to the sprite for the active device. Input types other than
	/// Keyboard and PcController, and fight states other than the two menus, change nothing.
	/// </summary>
	void IconsSetterMethod() {
        Explore_Movement.InputType CheckInput = Mover.CurrentInput;
        switch (CheckInput) {
            case Explore_Movement.InputType.MouseAndKey:
                switch (Mover.Fight_States)
                {
                    case Explore_Movement.Fighting_States.Selecting:
                        // Comparing names first means SetSprite runs only when the device or the
                        // open menu changes, not every frame.
                        if (AttackIcon.CurrentSprite.name != KeyboardAttack)
                        {
                            AttackIcon.SetSprite(KeyboardAttack);
                        }
                        if (PotionIcon.CurrentSprite.name != KeyboardPotion)
                        {
                            PotionIcon.SetSprite(KeyboardPotion);
                        }
                        if (RunIcon.CurrentSprite.name != KeyboardRun)
                        {
                            RunIcon.SetSprite(KeyboardRun);
                        }
                        if (TalkIcon.CurrentSprite.name != KeyboardTalk)
                        {
                            TalkIcon.SetSprite(KeyboardTalk);
                        }
                        break;
                    case Explore_Movement.Fighting_States.Attacking:
                        if (SwordIcon.CurrentSprite.name != KeyboardSword)
                        {
                            SwordIcon.SetSprite(KeyboardSword);
                        }
                        if (HammerIcon.CurrentSprite.name != KeyboardHammer)
                        {
                            HammerIcon.SetSprite(KeyboardHammer);
                        }
                        if (SlingIcon.CurrentSprite.name != KeyboardSling)
                        {
                            SlingIcon.SetSprite(KeyboardSling);
                        }
                        // While attacking, Potion and Run show their Off form. Returning to
                        // Selecting restores their normal names through the case above.
                        if (PotionIcon.CurrentSprite.name != KeyboardPotionOff) {
                            PotionIcon.SetSprite(KeyboardPotionOff);
                        }
                        if (RunIcon.CurrentSprite.name != KeyboardRunOff)
                        {
                            RunIcon.SetSprite(KeyboardRunOff);
                        }
                        break;
                }
                break;
            // Mirrors the keyboard branch, using the controller sprite names.
            case Explore_Movement.InputType.PcController:
                switch (Mover.Fight_States) {
                    case Explore_Movement.Fighting_States.Selecting:
                        if (AttackIcon.CurrentSprite.name != ControllerAttack)
                        {
                            AttackIcon.SetSprite(ControllerAttack);
                        }
                        if (PotionIcon.CurrentSprite.name != ControllerPotion)
                        {
                            PotionIcon.SetSprite(ControllerPotion);
                        }
                        if (RunIcon.CurrentSprite.name != ControllerRun)
                        {
                            RunIcon.SetSprite(ControllerRun);
                        }
                        if (TalkIcon.CurrentSprite.name != ControllerTalk)
                        {
                            TalkIcon.SetSprite(ControllerTalk);
                        }
                        break;
                    case Explore_Movement.Fighting_States.Attacking:
                        if (SwordIcon.CurrentSprite.name != ControllerSword)
                        {
                            SwordIcon.SetSprite(ControllerSword);
                        }
                        if (HammerIcon.CurrentSprite.name != ControllerHammer)
                        {
                            HammerIcon.SetSprite(ControllerHammer);
                        }
                        if (SlingIcon.CurrentSprite.name != ControllerSling)
                        {
                            SlingIcon.SetSprite(ControllerSling);
                        }
                        if (PotionIcon.CurrentSprite.name != ControllerPotionOff)
                        {
                            PotionIcon.SetSprite(ControllerPotionOff);
                        }
                        if (RunIcon.CurrentSprite.name != ControllerRunOff)
                        {
                            RunIcon.SetSprite(ControllerRunOff);
                        }
                        break;
                }
                break;
        }
    }
}
