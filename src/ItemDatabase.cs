/*
 * Keeps a single, scene-surviving table of every item and decides when a four-line pick-up message
 * object is shown. Awake keeps the first instance in LivingDatabase and destroys the parent of any
 * later one. Update waits some frames, then CreateDatabaseM fills ItemsCompendium and merges its
 * pick-up lines with a PickUpLinersHolderScr on the same object. SpawnPickIfCan takes four lines,
 * either given or read from an item. CheckLinerSpawnerM then spawns the pooled LinersFab when none
 * is live, or queues the lines in StandByLines when a different message is showing, and Update
 * drains that queue one entry per frame once the live message is gone.
 */
using System.Collections.Generic;
using UnityEngine;
using static ItemAspects;

public class ItemDatabase : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake to run and never cleared here; the static handle through which other
    /// code reaches the one surviving database.
    /// </summary>
    public static ItemDatabase LivingDatabase;

    /// <summary>
    /// First-in, first-out queue of four-line messages that arrived while a LinersFab clone was
    /// already live; CheckLinerSpawnerM appends to it and Update takes from index 0.
    /// </summary>
    public List<PickUpLinesHolderBuilder> StandByLines = new List<PickUpLinesHolderBuilder>();

    /// <summary>
    /// Every item, with each entry's ID equal to its index because CreateDatabaseM adds them in ID
    /// order 0 to 93; SpawnPickIfCan(int) and the line merge both index this list directly.
    /// </summary>
    public List<ItemAspects> ItemsCompendium = new List<ItemAspects>();

    /// <summary>
    /// Lines of the message currently being considered: both SpawnPickIfCan overloads overwrite all
    /// four, never leaving null, and CheckLinerSpawnerM reads them to compare or queue.
    /// </summary>
    public string Liner1;
    public string Liner2;
    public string Liner3;
    public string Liner4;
    /// <summary>
    /// Prefab for the message object; when null, no pool is made and nothing is ever spawned or
    /// queued. Its live instance is looked up by the name Unity gives clones, the prefab name
    /// followed by "(Clone)", so an instance with any other name is never found.
    /// </summary>
    public Component LinersFab;

    /// <summary>
    /// Needs a parent transform: the parent, not this object, is what gets kept across loads or
    /// destroyed.
    /// </summary>
    private void Awake()
    {
        // The first database to wake claims the slot; any later copy removes its whole parent, so
        // only one table and one queue exist.
        if (LivingDatabase == null)
        {
            LivingDatabase = this;
            DontDestroyOnLoad(transform.parent.gameObject);
        }
        else
        {
            Destroy(transform.parent.gameObject);
        }
    }

    /// <summary>
    /// Builds the table and reconciles it with the PickUpLinersHolderScr on this object; Update
    /// calls it while the table holds fewer than two items. It only appends, so the table must be
    /// empty when it runs for the 94 entries to land at indexes 0 to 93.
    /// </summary>
    public void CreateDatabaseM()
    {
        // Pool setup is skipped without a prefab, matching CheckLinerSpawnerM, which then does
        // nothing either.
        if(LinersFab != null)
        {
            ObjectPool.CreatePool<Component>(LinersFab);
        }
        

        // Marks this object itself to survive scene loads, alongside the parent marked in Awake.
        DontDestroyOnLoad(this.gameObject);

        // Each entry's second argument runs 0, 1, 2 and so on in step with its position, so
        // ItemsCompendium[n] is the entry given n; inserting or reordering entries shifts every
        // later index. All four trailing strings are empty, so line text comes from the holder
        // merge below.
        ItemsCompendium.Add(new ItemAspects("Potion", 0, "Replenishes 50% health and curesany status effects.",
            0,0,ItemType.Consumable, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Silver Key", 1, "Opens non-special looking locks.",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Run Away", 2, "Use it to go back to your last  save point and to escape from   battles. And also break the game beyond repair",
            0,0,ItemType.Consumable, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Gold & Red Key", 3, "Opens the Moth Queen's big red  door.",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Employee Card", 4, "Required for saving at save     stations. You can check player  stats here!",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Mr Handy", 5, "Bella's light can light the way and let you fight ghost enemies!Also friends of yours.",
            0,0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Balloons", 6, "For Brodos, he is in the        2nd Floor Rooms.",
            0,0,ItemType.QuestItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Cup", 7, "For Breis, he is in the         Dining room.",
            0, 0, ItemType.QuestItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Perfume", 8, "For Brinco, he is in the        Lavatory.",
            0, 0, ItemType.QuestItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Party Hat", 9, "For Brato, he is in the         Ballroom.",
            0,0,ItemType.QuestItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Camera", 10, "For Bres, he is in the          Storage Room B3",
            0, 0, ItemType.QuestItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Purple Key", 11, "Opens a creepy door to the dark maze.",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        // Entries 12 to 36 are the Cocktail group; the number after each description is 1 to 3 for
        // them and 0 for every other type, and the number after it is 0 everywhere.
        ItemsCompendium.Add(new ItemAspects("The Madman", 12, "An adult drink. Not for kids!   Press again to toss it away!",
            3,0,ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Soft Rum And Cola", 13,"An adult drink. Not for kids!   Press again to toss it away!",
            1, 0, ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Strong Rum And Cola", 14, "An adult drink. Not for kids!   Press again to toss it away!",
            2,0,ItemType.Cocktail,  "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Perfect Rum And Cola", 15,"An adult drink. Not for kids!   Press again to toss it away!",
            1,0,ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Party Toll", 16, "An adult drink. Not for kids!   Press again to toss it away!",
            2,0,ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("The Rumbler", 17, "An adult drink. Not for kids!   Press again to toss it away!",
            3,0,ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Special Beer", 18, "An adult drink. Not for kids!   Press again to toss it away!",
            2,0,ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Perfect Border Crosser", 19,"An adult drink. Not for kids!   Press again to toss it away!",
            1, 0, ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Soft Border Crosser", 20,"An adult drink. Not for kids!   Press again to toss it away!",
            1, 0, ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Strong Border Crosser", 21,"An adult drink. Not for kids!   Press again to toss it away!",
            2, 0, ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Incomplete Tequila Shot", 22,"An adult drink. Not for kids!   Press again to toss it away!",
            2, 0, ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("The Blanker", 23, "An adult drink. Not for kids!   Press again to toss it away!",
            3,0,ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Perfect Tequila Shot", 24,"An adult drink. Not for kids!   Press again to toss it away!",
            2, 0, ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Vodka Shot", 25,"An adult drink. Not for kids!   Press again to toss it away!",
            2, 0, ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Yvan The Terrible", 26,"An adult drink. Not for kids!   Press again to toss it away!",
            3,0,ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Soft Screwdriver", 27,"An adult drink. Not for kids!   Press again to toss it away!",
            1, 0, ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Strong Screwdriver", 28,"An adult drink. Not for kids!   Press again to toss it away!",
            2, 0, ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Tropical Screwdriver", 29,"An adult drink. Not for kids!   Press again to toss it away!",
            1, 0, ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Vodquila", 30,"An adult drink. Not for kids!   Press again to toss it away!",
            3, 0, ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Soft Gimlet", 31,"An adult drink. Not for kids!   Press again to toss it away!",
            1, 0, ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Strong Gimlet", 32,"An adult drink. Not for kids!   Press again to toss it away!",
            2, 0, ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Acid Gimlet", 33,"An adult drink. Not for kids!   Press again to toss it away!",
            1, 0, ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Beer", 34,"An adult drink. Not for kids!   Press again to toss it away!",
            1, 0, ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Pint", 35,"An adult drink. Not for kids!   Press again to toss it away!",
            2, 0, ItemType.Cocktail, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Abomination", 36,"An adult drink. Not for kids!   Or anyone for that matter...    Press again to toss it away!",
            1, 0, ItemType.Cocktail,  "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("The One Ring", 37, "A relic, belongs to the Baron.  Take it to the manor's basement.",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Amulet Of Souls", 38, "A relic, belongs to the Baron.  Take it to the manor's basement.",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Helmet Of Fate", 39, "A relic, belongs to the Baron.  Take it to the manor's basement.",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("The Now Hilt", 40, "A relic, belongs to the Baron.  Take it to the manor's basement.",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Apartment Key", 41, "Key to your room.               First floor, apartment A.",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Elizabeth IV", 42, "A magical hilt that can change  between different weapons.      Also your adventure companion.",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Shield", 43, "",
            0, 0, ItemType.Equipment, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Magic Anvil", 44, "Fixes a shield to full health,  even if your shield is broken!",
            0, 0, ItemType.Consumable, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Forest Stone", 45, "First triviality stone,         belongs to the Moth Queen.",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Ice Stone", 46, "Second Triviality stone,        belongs to The Baron.",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Lava Stone", 47, "Third Triviality stone,         belongs to El Salserissimo.",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        // Chilli entries occupy 48 to 53 and Salsa entries 55 to 57; neither type appears
        // elsewhere in the table.
        ItemsCompendium.Add(new ItemAspects("Red Pepper", 48, "A classic red hot pepper        Press here to toss it away.",
            0,0,ItemType.Chilli,  "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Tear Pepper", 49, "It will bring you to tears.     Press here to toss it away.",
            0,0,ItemType.Chilli,  "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Thunder Pepper", 50, "Green and mean.                 Press here to toss it away.",
            0,0,ItemType.Chilli,  "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Nocturne Pepper", 51, "From the great beyond.          Press here to toss it away.",
            0,0,ItemType.Chilli,  "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Crown Pepper", 52, "Fancy and yellow!               No royalty though               Press here to toss it away.",
            0,0,ItemType.Chilli,  "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("King Pepper", 53, "The REAL king of peppers!       One sniff and you're dead.      Don't toss it away!",
            0,0,ItemType.Chilli,  "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Salsero Bomb", 54, "",
            0,0,ItemType.ImportantItem,  "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Normal Salsa", 55, "Mediocre at best!               Press here to toss it away.",
            0, 0, ItemType.Salsa, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Good Salsa", 56, "Good, but not great.            Press here to toss it away.",
            0, 0, ItemType.Salsa, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Terrible Salsa", 57, "Hotter than the sun!            Not for the faint of heart.     Press here to toss it away.",
            0,0,ItemType.Salsa, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Check Phone", 58, "",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Check Phone Battery", 59, "",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Panacea", 60, "It cures poison!",
            0,0,ItemType.Consumable, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Apartment 3-C Key", 61, "An apartment key.               Where does this lead?",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Journal", 62, "Read about your adventures thus far! Useful if you get stuck.",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Cold Water", 63, "It cures burn!",
            0,0,ItemType.Consumable, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Cassette", 64, "Play them on a radio at         Save Stations!",
            0,0,ItemType.QuestItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Apartment 4-D Key", 65, "An apartment key.               Where does this lead?",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Apartment 2-H Key", 66, "An apartment key.               Where does this lead?",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Apartment 1-F Key", 67, "An apartment key.               Where does this lead?",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Apartment 5-B Key", 68, "An apartment key.               Where does this lead?",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Apartment 5-E Key", 69, "An apartment key.               Where does this lead?",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Apartment 1-B Key", 70, "An apartment key.               Where does this lead?",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Health Upgrade", 71, "Every upgrade is worth 5+ of HP.Find them all!",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Stamina Regen Upgrade", 72, "An apartment key.               Where does this lead?",
            0,0,ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Sword Upgrade +1", 73, "First sword upgrade!            You can now charge your sword.  Hold down the button to use it!",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Sword Upgrade +2", 74, "Second sword upgrade!           Stronger charge attack!",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Sword Upgrade +3", 75, "Final sword upgrade!            -1 Stamina cost!",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Sling Upgrade +1", 76, "First slingshot upgrade!        Bigger pellet size!",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Sling Upgrade +2", 77, "Second slingshot upgrade!       Even bigger pellet size!",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Sling Upgrade +3", 78, "Third slingshot upgrade!        Improved Aim!",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Sling Upgrade +4", 79, "If you found this you're my hero",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Hammer Upgrade +1", 80, "First hammer upgrade!           -1 Stamina cost!",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Hammer Upgrade +2", 81, "Second hammer upgrade!          -2 Stamina cost!",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Hammer Upgrade +3", 82, "Final hammer upgrade!           -2 Stamina cost!                Hammer can stun enemies now!",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Stamina Regen Upgrade +1", 83, "First stamina upgrade!          Faster stamina regeneration!",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Stamina Regen Upgrade +2", 84, "Second stamina upgrade!         Even faster stamina regeneration!",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Stamina Regen Upgrade +3", 85, "Final stamina upgrade!          Ultra Fast stamina regeneration!",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Green Key", 86, "Opens a gate in the Pica Pica   Jungle.",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        // Entries 87 to 93 repeat the apartment keys 61 and 65 to 70 in the same order, under
        // their own IDs and with a "- Used" suffix.
        ItemsCompendium.Add(new ItemAspects("Apartment 3-C Key - Used", 87, "An apartment key.               Where does this lead?",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Apartment 4-D Key - Used", 88, "An apartment key.               Where does this lead?",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Apartment 2-H Key - Used", 89, "An apartment key.               Where does this lead?",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Apartment 1-F Key - Used", 90, "An apartment key.               Where does this lead?",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Apartment 5-B Key - Used", 91, "An apartment key.               Where does this lead?",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Apartment 5-E Key - Used", 92, "An apartment key.               Where does this lead?",
            0, 0, ItemType.ImportantItem, "", "", "", ""));
        ItemsCompendium.Add(new ItemAspects("Apartment 1-B Key - Used", 93, "An apartment key.               Where does this lead?",
            0, 0, ItemType.ImportantItem, "", "", "", ""));


        // The holder component must sit on this same GameObject; the steps below read its Lines
        // with no null check.
        PickUpLinersHolderScr Racki = GetComponent<PickUpLinersHolderScr>();


        // Pads the holder so it has an entry for every item: 40 holder entries against 94 items
        // give Diff 54, so 54 empty builders are appended and both lists are 94 long.
        if (Racki.Lines.Count < ItemsCompendium.Count)
        {
            int Diff = ItemsCompendium.Count - Racki.Lines.Count;
            for (int i = 0; i < Diff; i++)
            {
                Racki.Lines.Add(new PickUpLinesBuilder());
            }
        }


        // Pairs holder entry i with item i, relying on both lists being in the same order.
        for (int i = 0; i < Racki.Lines.Count; i++)
        {
            // Only entries from index 3 on get their label overwritten with the item name; entries
            // 0 to 2 keep whatever label the holder already had.
            if (i >= 3) { Racki.Lines[i].Item = ItemsCompendium[i].ItemName; }
            

            // Each of the four line slots is merged on its own; passing both sides by ref lets one
            // call update whichever side needs it.
            StringsMakerM(ref Racki.Lines[i].Liner1, ref ItemsCompendium[i].PickUpLine1);
            StringsMakerM(ref Racki.Lines[i].Liner2, ref ItemsCompendium[i].PickUpLine2);
            StringsMakerM(ref Racki.Lines[i].Liner3, ref ItemsCompendium[i].PickUpLine3);
            StringsMakerM(ref Racki.Lines[i].Liner4, ref ItemsCompendium[i].PickUpLine4);
        }
    }

    /// <summary>
    /// Two-way merge of one pick-up line. Whenever the holder's value is not "", it is copied into
    /// the compendium, overriding any compendium text; otherwise the compendium's value is copied
    /// into the holder. Holder "Got it!" with compendium "Found" leaves both "Got it!"; holder ""
    /// with compendium "Found" leaves both "Found". A null holder line counts as not "" and so
    /// writes null into the compendium, which SpawnPickIfCan(int) later treats as "".
    /// </summary>
    private void StringsMakerM(ref string LinerLine, ref string CompendiumLiner)
    {
        if(LinerLine != "" && CompendiumLiner == "")
        {
            CompendiumLiner = LinerLine;
        }
        else if (LinerLine == "" && CompendiumLiner != "")
        {
            LinerLine = CompendiumLiner;
        }
        else if (LinerLine != "" && CompendiumLiner != "")
        {
            CompendiumLiner = LinerLine;
        }
        else
        {
            // Reached only when both sides are "", so both stay "".
            LinerLine = CompendiumLiner;
        }
    }

    void Update()
    {
        // Builds the table lazily: it waits until more than 22 frames have run, and only while the
        // table has fewer than two entries, so after one build of 94 items it stops firing.
        if (ItemsCompendium.Count < 2 && Time.frameCount > 22) { CreateDatabaseM(); }

        // Drains at most one queued message per frame, and only while no LinersFab clone is found.
        // GameObject.Find skips inactive objects, so a deactivated pooled instance counts as gone.
        if (StandByLines.Count > 0 && LinersFab != null && GameObject.Find(LinersFab.name + "(Clone)") == false)
        {
            List<string> JaDaq = new List<string>();
            JaDaq.Add(StandByLines[0].Liner1);
            JaDaq.Add(StandByLines[0].Liner2);
            JaDaq.Add(StandByLines[0].Liner3);
            JaDaq.Add(StandByLines[0].Liner4);
            // With no clone present, this call either spawns a fresh instance or, if all four
            // lines are blank, does nothing.
            SpawnPickIfCan(JaDaq);
            // Removed after the call either way, so an all-blank entry is dropped rather than
            // retried; the call cannot add to the queue here, because queueing needs a live clone
            // and none was just found.
            StandByLines.RemoveAt(0);
        }
    }

    /// <summary>
    /// Shows an arbitrary set of lines: Liners needs at least four entries, and entries past the
    /// fourth are ignored. Null entries become "" so LineCheckerM never sees null.
    /// </summary>
    public void SpawnPickIfCan(List<string> Liners)
    {
        if(Liners[0] != null) { Liner1 = Liners[0]; }
        else { Liner1 = ""; }
        

        if (Liners[1] != null) { Liner2 = Liners[1]; }
        else { Liner2 = ""; }


        if (Liners[2] != null) { Liner3 = Liners[2]; }
        else { Liner3 = ""; }


        if (Liners[3] != null) { Liner4 = Liners[3]; }
        else { Liner4 = ""; }


        // Nothing is spawned or queued unless at least one line has two or more characters.
        if (LineCheckerM(Liner1) || LineCheckerM(Liner2) || LineCheckerM(Liner3) || LineCheckerM(Liner4))
        {
            CheckLinerSpawnerM();
        }
    }

    /// <summary>
    /// Same as the list overload, but reads the four pick-up lines of ItemsCompendium[IDded], so
    /// the table must already be built and IDded must be between 0 and one less than its count.
    /// </summary>
    public void SpawnPickIfCan(int IDded)
    {
        if (ItemsCompendium[IDded].PickUpLine1 != null) { Liner1 = ItemsCompendium[IDded].PickUpLine1; }
        else { Liner1 = ""; }

        if (ItemsCompendium[IDded].PickUpLine2 != null) { Liner2 = ItemsCompendium[IDded].PickUpLine2; }
        else { Liner2 = ""; }

        if (ItemsCompendium[IDded].PickUpLine3 != null) { Liner3 = ItemsCompendium[IDded].PickUpLine3; }
        else { Liner3 = ""; }

        if (ItemsCompendium[IDded].PickUpLine4 != null) { Liner4 = ItemsCompendium[IDded].PickUpLine4; }
        else { Liner4 = ""; }


        if (LineCheckerM(Liner1) || LineCheckerM(Liner2) || LineCheckerM(Liner3) || LineCheckerM(Liner4))
        {
            CheckLinerSpawnerM();
        }
    }

    /// <summary>
    /// A line counts as showable only if it has at least two characters: "" and " " fail, as does
    /// any single character such as "A", while "Hi" passes. Callers turn null into "" first,
    /// because Length on null would throw.
    /// </summary>
    private bool LineCheckerM(string Checky)
    {
        bool Can = true;
        if (Checky == "" || Checky == " " || Checky.Length <= 1)
        {
            Can = false;
        }
        return Can;
    }

    /// <summary>
    /// Chooses between spawning and queueing. With no live clone, it spawns LinersFab from the
    /// pool, and Liner1 to Liner4 stay set to the lines just checked. With a live clone, it
    /// compares that clone's lines with the current ones and queues the current lines only if they
    /// differ.
    /// </summary>
    private void CheckLinerSpawnerM()
    {
        if (LinersFab != null)
        {
            if (GameObject.Find(LinersFab.name + "(Clone)") != false)
            {
                // The live clone must carry PickUpLinersFabScr with at least four Stringers, which
                // are compared slot by slot with the current lines.
                PickUpLinersFabScr ObR = GameObject.Find(LinersFab.name + "(Clone)").GetComponent<PickUpLinersFabScr>();

                List<string> Mang = new List<string>();
                Mang.Add(Liner1);
                Mang.Add(Liner2);
                Mang.Add(Liner3);
                Mang.Add(Liner4);

                // Starts as "same message" and turns false at the first slot that differs. A clone
                // holding "Got it", "", "", "" against current lines "Got it", "More", "", ""
                // differs at slot 1, so the current lines are queued.
                bool Isnt = true;

                for (int i = 0; i < Mang.Count; i++)
                {
                    if (ObR.Stringers[i] != Mang[i])
                    {
                        Isnt = false;
                        break;
                    }
                }

                // A message identical to the one already live is dropped instead of being queued
                // again.
                if (Isnt == false)
                {
                    StandByLines.Add(new PickUpLinesHolderBuilder(Mang));
                }
            }
            else
            {
                // No live clone: a pooled instance is spawned directly and nothing is queued.
                ObjectPool.Spawn<Component>(LinersFab);
            }
        }
        
    }
}
