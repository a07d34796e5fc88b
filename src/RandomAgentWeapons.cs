/*
 * Registers per-role weapon tables with the scene's RandomSelection component, so that weapon
 * names can later be drawn from them by list name. fillAgentWeapons looks up that component once
 * and then runs a fixed sequence of pairs: CreateRandomList opens a named list, and one or more
 * CreateRandomElement calls add entries to it. Each entry is a weapon name, or the literal
 * "Empty", paired with an integer. The lists are named as a role prefix followed by a suffix from
 * 1 to 5 and appear in alphabetical order of prefix. Nothing is returned; the only effect is the
 * calls made on the shared component.
 */
using UnityEngine;

public class RandomAgentWeapons
{
    // Constructor
    public RandomAgentWeapons()
    {
    }

    // Methodss
    public void fillAgentWeapons()
    {
        // Holds only the most recently created list. Each CreateRandomElement call goes into
        // whatever this variable points to at that moment, so an element line must stay directly
        // under its own CreateRandomList line. Moved above it, the element would join the previous
        // role's list instead.
        RandomList list;
        // GameObject.Find finds only an active object with this exact name. If it returns null,
        // the GetComponent call throws. If the object has no RandomSelection component, the first
        // CreateRandomList call below fails instead. Either way, no list after that point is
        // registered, so this method must run only once the "GameController" object exists in the
        // loaded scene.
        RandomSelection selection = GameObject.Find("GameController").GetComponent<RandomSelection>();
        // Every list in this method is created with the same second argument, "AgentWeapons", and
        // string.Empty as the third. Only the first argument differs, and it is the name that
        // later lookups use. A new list added here should follow the same prefix-plus-suffix
        // naming and keep the same other two arguments.
        list = selection.CreateRandomList("ActorWeapon1", "AgentWeapons", string.Empty);
        // 0x08 is the integer 8, the value most single-entry lists in this method use. Because
        // "Empty" is the only element ever added to this list, it is the only name the list holds,
        // whatever role the integer plays.
        selection.CreateRandomElement(list, "Empty", 0x08);
        // Suffixes 2 to 5 for this prefix repeat the suffix 1 pattern exactly: a new list, then
        // one "Empty" entry with 8. A role without a weapon at some suffix still gets a list of
        // its own, holding only "Empty".
        list = selection.CreateRandomList("ActorWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("ActorWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("ActorWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("ActorWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The Alien lists follow the Actor pattern: one "Empty" entry with 8 at every suffix.
        list = selection.CreateRandomList("AlienWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("AlienWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("AlienWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("AlienWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("AlienWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The Artist lists also hold only "Empty" with 8 at all five suffixes.
        list = selection.CreateRandomList("ArtistWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("ArtistWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("ArtistWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("ArtistWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("ArtistWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The Assassin lists differ from the ones above. Each of the five holds a single "Sword"
        // entry with 8, so "Empty" never appears in any Assassin list.
        list = selection.CreateRandomList("AssassinWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Sword", 0x08);
        list = selection.CreateRandomList("AssassinWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Sword", 0x08);
        list = selection.CreateRandomList("AssassinWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Sword", 0x08);
        list = selection.CreateRandomList("AssassinWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Sword", 0x08);
        list = selection.CreateRandomList("AssassinWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Sword", 0x08);
        // This is the first list with two entries. "Empty" and "BaseballBat" get the same integer,
        // 1, so neither is favored over the other. The absolute value does not have to match the 8
        // used elsewhere, because entries are only ever grouped within their own list.
        list = selection.CreateRandomList("AthleteWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 1);
        selection.CreateRandomElement(list, "BaseballBat", 1);
        // From suffix 2 onward the Athlete lists drop "Empty" and keep one "BaseballBat" entry
        // with 8.
        list = selection.CreateRandomList("AthleteWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "BaseballBat", 0x08);
        list = selection.CreateRandomList("AthleteWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "BaseballBat", 0x08);
        list = selection.CreateRandomList("AthleteWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "BaseballBat", 0x08);
        list = selection.CreateRandomList("AthleteWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "BaseballBat", 0x08);
        // Suffix 1 for Bartender holds only "Empty". Suffix 2 adds "Shotgun" beside it, and
        // suffixes 3 to 5 hold "Shotgun" alone.
        list = selection.CreateRandomList("BartenderWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("BartenderWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // This entry shares the list created two lines above with "Empty". Both carry 8, giving a
        // 1:1 split between them.
        selection.CreateRandomElement(list, "Shotgun", 0x08);
        list = selection.CreateRandomList("BartenderWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Shotgun", 0x08);
        list = selection.CreateRandomList("BartenderWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Shotgun", 0x08);
        list = selection.CreateRandomList("BartenderWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Shotgun", 0x08);
        // The Bouncer lists run "BaseballBat" alone at suffixes 1 to 3, both weapons at suffix 4,
        // and "Sledgehammer" alone at suffix 5.
        list = selection.CreateRandomList("BouncerWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "BaseballBat", 0x08);
        list = selection.CreateRandomList("BouncerWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "BaseballBat", 0x08);
        list = selection.CreateRandomList("BouncerWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "BaseballBat", 0x08);
        list = selection.CreateRandomList("BouncerWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "BaseballBat", 0x08);
        // This is the only Bouncer list with two entries. "BaseballBat" and "Sledgehammer" each
        // get 8.
        selection.CreateRandomElement(list, "Sledgehammer", 0x08);
        list = selection.CreateRandomList("BouncerWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Sledgehammer", 0x08);
        // The Businessman lists start with "Empty" alone. From suffix 2, "Axe" and "Chainsaw" join
        // with rising numbers while "Empty" stays at 8.
        list = selection.CreateRandomList("BusinessmanWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("BusinessmanWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // This list holds "Empty" 8, "Axe" 2 and "Chainsaw" 2, a total of 12. Empty accounts for 8
        // of the 12, and each weapon for 2.
        selection.CreateRandomElement(list, "Axe", 2);
        selection.CreateRandomElement(list, "Chainsaw", 2);
        list = selection.CreateRandomList("BusinessmanWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The weapons rise to 3 each here, so the total becomes 8 + 3 + 3 = 14, and "Empty" now
        // accounts for 8 of those 14.
        selection.CreateRandomElement(list, "Axe", 3);
        selection.CreateRandomElement(list, "Chainsaw", 3);
        list = selection.CreateRandomList("BusinessmanWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // At 4 each, the total is 8 + 4 + 4 = 16, so "Empty" and the two weapons together now
        // carry equal amounts, 8 against 8.
        selection.CreateRandomElement(list, "Axe", 4);
        selection.CreateRandomElement(list, "Chainsaw", 4);
        // Suffix 5 repeats suffix 4's numbers exactly (8, 4, 4). Changing either list does not
        // change the other, since each is its own list.
        list = selection.CreateRandomList("BusinessmanWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        selection.CreateRandomElement(list, "Axe", 4);
        selection.CreateRandomElement(list, "Chainsaw", 4);
        // The Cannibal lists hold "Empty" at suffixes 1 and 2. Suffix 3 adds "Axe", and suffixes 4
        // and 5 hold "Axe" alone.
        list = selection.CreateRandomList("CannibalWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("CannibalWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("CannibalWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // "Empty" and "Axe" share this list at 8 each.
        selection.CreateRandomElement(list, "Axe", 0x08);
        list = selection.CreateRandomList("CannibalWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Axe", 0x08);
        list = selection.CreateRandomList("CannibalWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Axe", 0x08);
        // The Caveman lists hold "Empty" with 8 at all five suffixes.
        list = selection.CreateRandomList("CavemanWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("CavemanWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("CavemanWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("CavemanWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("CavemanWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The Celebrity lists also hold "Empty" with 8 at all five suffixes.
        list = selection.CreateRandomList("CelebrityWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("CelebrityWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("CelebrityWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("CelebrityWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("CelebrityWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The Cop lists move from "PoliceBaton" to "Pistol" across the suffixes. Suffix 1 holds
        // the baton alone with 8.
        list = selection.CreateRandomList("CopWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "PoliceBaton", 0x08);
        list = selection.CreateRandomList("CopWeapon2", "AgentWeapons", string.Empty);
        // "PoliceBaton" 2 against "Pistol" 1, a 2:1 split in the baton's favor.
        selection.CreateRandomElement(list, "PoliceBaton", 2);
        selection.CreateRandomElement(list, "Pistol", 1);
        list = selection.CreateRandomList("CopWeapon3", "AgentWeapons", string.Empty);
        // The same two names with the numbers swapped: baton 1, pistol 2. Suffix 3 is the mirror
        // image of suffix 2.
        selection.CreateRandomElement(list, "PoliceBaton", 1);
        selection.CreateRandomElement(list, "Pistol", 2);
        list = selection.CreateRandomList("CopWeapon4", "AgentWeapons", string.Empty);
        // Suffixes 4 and 5 hold "Pistol" alone with 8. "PoliceBaton" is no longer in any Cop list
        // from here on.
        selection.CreateRandomElement(list, "Pistol", 0x08);
        list = selection.CreateRandomList("CopWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Pistol", 0x08);
        // "Cop2" is a separate prefix, and its lists are distinct from the "Cop" lists above. All
        // five hold only "Pistol" with 8.
        list = selection.CreateRandomList("Cop2Weapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Pistol", 0x08);
        list = selection.CreateRandomList("Cop2Weapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Pistol", 0x08);
        list = selection.CreateRandomList("Cop2Weapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Pistol", 0x08);
        list = selection.CreateRandomList("Cop2Weapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Pistol", 0x08);
        list = selection.CreateRandomList("Cop2Weapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Pistol", 0x08);
        // The Doctor lists hold only "Empty" at all five suffixes. Suffixes 1 and 2 use 8.
        list = selection.CreateRandomList("DoctorWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("DoctorWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("DoctorWeapon3", "AgentWeapons", string.Empty);
        // Suffixes 3 to 5 use 4 instead of 8. With "Empty" as the only element in each of these
        // lists, that number has nothing else in the same list to be compared against.
        selection.CreateRandomElement(list, "Empty", 0x04);
        list = selection.CreateRandomList("DoctorWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x04);
        list = selection.CreateRandomList("DoctorWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x04);
        // The DrugDealer lists start empty-handed and gain "Knife", "BaseballBat" and "Pistol" at
        // later suffixes, with mixes that vary by list.
        list = selection.CreateRandomList("DrugDealerWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("DrugDealerWeapon2", "AgentWeapons", string.Empty);
        // Three entries at 1 each: "Empty", "Knife" and "BaseballBat" share this list equally, one
        // part in three each.
        selection.CreateRandomElement(list, "Empty", 1);
        selection.CreateRandomElement(list, "Knife", 1);
        selection.CreateRandomElement(list, "BaseballBat", 1);
        list = selection.CreateRandomList("DrugDealerWeapon3", "AgentWeapons", string.Empty);
        // "Empty" is gone from suffix 3 on. This list holds "Knife" 2, "Pistol" 2 and
        // "BaseballBat" 1, a total of 5.
        selection.CreateRandomElement(list, "Knife", 2);
        selection.CreateRandomElement(list, "Pistol", 2);
        selection.CreateRandomElement(list, "BaseballBat", 1);
        list = selection.CreateRandomList("DrugDealerWeapon4", "AgentWeapons", string.Empty);
        // "Knife" is dropped here, leaving "Pistol" 2 and "BaseballBat" 1, a 2:1 split.
        selection.CreateRandomElement(list, "Pistol", 2);
        selection.CreateRandomElement(list, "BaseballBat", 1);
        list = selection.CreateRandomList("DrugDealerWeapon5", "AgentWeapons", string.Empty);
        // The entries are added in the reverse order from suffix 4, bat then pistol. Only the
        // numbers differ from that list: "Pistol" rises to 3, so the split becomes 3:1.
        selection.CreateRandomElement(list, "BaseballBat", 1);
        selection.CreateRandomElement(list, "Pistol", 3);
        // The Farmer lists hold "Empty" with 8 at all five suffixes.
        list = selection.CreateRandomList("FarmerWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("FarmerWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("FarmerWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("FarmerWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("FarmerWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The Firefighter lists hold "FireExtinguisher" with 8 at all five suffixes. "Empty" never
        // appears among them.
        list = selection.CreateRandomList("FirefighterWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "FireExtinguisher", 0x08);
        list = selection.CreateRandomList("FirefighterWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "FireExtinguisher", 0x08);
        list = selection.CreateRandomList("FirefighterWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "FireExtinguisher", 0x08);
        list = selection.CreateRandomList("FirefighterWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "FireExtinguisher", 0x08);
        list = selection.CreateRandomList("FirefighterWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "FireExtinguisher", 0x08);
        // "Empty" 2 against "Knife" 1. This is the only Gangbanger list that holds "Empty".
        list = selection.CreateRandomList("GangbangerWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 2);
        selection.CreateRandomElement(list, "Knife", 1);
        list = selection.CreateRandomList("GangbangerWeapon2", "AgentWeapons", string.Empty);
        // "Knife" 2, "BaseballBat" 1, "Pistol" 1, a total of 4, in which the knife accounts for
        // half.
        selection.CreateRandomElement(list, "Knife", 2);
        selection.CreateRandomElement(list, "BaseballBat", 1);
        selection.CreateRandomElement(list, "Pistol", 1);
        list = selection.CreateRandomList("GangbangerWeapon3", "AgentWeapons", string.Empty);
        // All three weapons at 1, so each accounts for one part in three.
        selection.CreateRandomElement(list, "Knife", 1);
        selection.CreateRandomElement(list, "BaseballBat", 1);
        selection.CreateRandomElement(list, "Pistol", 1);
        list = selection.CreateRandomList("GangbangerWeapon4", "AgentWeapons", string.Empty);
        // "Pistol" rises to 2 while the other two stay at 1, a total of 4.
        selection.CreateRandomElement(list, "Knife", 1);
        selection.CreateRandomElement(list, "BaseballBat", 1);
        selection.CreateRandomElement(list, "Pistol", 2);
        list = selection.CreateRandomList("GangbangerWeapon5", "AgentWeapons", string.Empty);
        // "Pistol" rises again to 3, so it accounts for 3 of the total of 5.
        selection.CreateRandomElement(list, "Knife", 1);
        selection.CreateRandomElement(list, "BaseballBat", 1);
        selection.CreateRandomElement(list, "Pistol", 3);
        // The "GangbangerB" lists repeat the Gangbanger names and numbers at each suffix. They are
        // separate lists, so editing one prefix leaves the other as it is.
        list = selection.CreateRandomList("GangbangerBWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 2);
        selection.CreateRandomElement(list, "Knife", 1);
        list = selection.CreateRandomList("GangbangerBWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Knife", 2);
        selection.CreateRandomElement(list, "BaseballBat", 1);
        selection.CreateRandomElement(list, "Pistol", 1);
        list = selection.CreateRandomList("GangbangerBWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Knife", 1);
        selection.CreateRandomElement(list, "BaseballBat", 1);
        selection.CreateRandomElement(list, "Pistol", 1);
        list = selection.CreateRandomList("GangbangerBWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Knife", 1);
        selection.CreateRandomElement(list, "BaseballBat", 1);
        selection.CreateRandomElement(list, "Pistol", 2);
        list = selection.CreateRandomList("GangbangerBWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Knife", 1);
        selection.CreateRandomElement(list, "BaseballBat", 1);
        selection.CreateRandomElement(list, "Pistol", 3);
        // The Ghost lists hold "Empty" with 8 at all five suffixes.
        list = selection.CreateRandomList("GhostWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("GhostWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("GhostWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("GhostWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("GhostWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The Gorilla lists hold "Empty" with 8 at all five suffixes.
        list = selection.CreateRandomList("GorillaWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("GorillaWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("GorillaWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("GorillaWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("GorillaWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The Guard lists use 1 throughout instead of 8. At suffix 1, "Empty" and "BaseballBat"
        // are split evenly.
        list = selection.CreateRandomList("GuardWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 1);
        selection.CreateRandomElement(list, "BaseballBat", 1);
        list = selection.CreateRandomList("GuardWeapon2", "AgentWeapons", string.Empty);
        // Suffixes 2 and 3 hold "BaseballBat" and "Pistol" at 1 each, so "Empty" is no longer in
        // the Guard lists.
        selection.CreateRandomElement(list, "BaseballBat", 1);
        selection.CreateRandomElement(list, "Pistol", 1);
        list = selection.CreateRandomList("GuardWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "BaseballBat", 1);
        selection.CreateRandomElement(list, "Pistol", 1);
        list = selection.CreateRandomList("GuardWeapon4", "AgentWeapons", string.Empty);
        // Suffixes 4 and 5 hold "Pistol" alone, with 1 rather than the 8 used for most
        // single-entry lists.
        selection.CreateRandomElement(list, "Pistol", 1);
        list = selection.CreateRandomList("GuardWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Pistol", 1);
        // The Hacker lists hold "Empty" with 8 at all five suffixes.
        list = selection.CreateRandomList("HackerWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("HackerWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("HackerWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("HackerWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("HackerWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The Hobo lists hold "Pistol" with 8 at all five suffixes, from suffix 1 on.
        list = selection.CreateRandomList("HoboWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Pistol", 0x08);
        list = selection.CreateRandomList("HoboWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Pistol", 0x08);
        list = selection.CreateRandomList("HoboWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Pistol", 0x08);
        list = selection.CreateRandomList("HoboWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Pistol", 0x08);
        list = selection.CreateRandomList("HoboWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Pistol", 0x08);
        // Every Janitor list, at all five suffixes, holds "Empty" and "LeafBlower" at 8 each, an
        // even split.
        list = selection.CreateRandomList("JanitorWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        selection.CreateRandomElement(list, "LeafBlower", 0x08);
        list = selection.CreateRandomList("JanitorWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        selection.CreateRandomElement(list, "LeafBlower", 0x08);
        list = selection.CreateRandomList("JanitorWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        selection.CreateRandomElement(list, "LeafBlower", 0x08);
        list = selection.CreateRandomList("JanitorWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        selection.CreateRandomElement(list, "LeafBlower", 0x08);
        list = selection.CreateRandomList("JanitorWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        selection.CreateRandomElement(list, "LeafBlower", 0x08);
        // "JudgeWeapon1" is the only Judge list. No list with a suffix from 2 to 5 exists for this
        // prefix.
        list = selection.CreateRandomList("JudgeWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The Lawyer lists hold "Empty" with 8 at all five suffixes.
        list = selection.CreateRandomList("LawyerWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("LawyerWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("LawyerWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("LawyerWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("LawyerWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The Magician lists hold "Empty" with 8 at all five suffixes.
        list = selection.CreateRandomList("MagicianWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("MagicianWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("MagicianWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("MagicianWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("MagicianWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The Mortician lists start with "Empty" alone and move towards "Shovel" and "Knife".
        list = selection.CreateRandomList("MorticianWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("MorticianWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // "Empty" 8 beside "Shovel" 1, a total of 9, of which the shovel accounts for 1.
        selection.CreateRandomElement(list, "Shovel", 1);
        list = selection.CreateRandomList("MorticianWeapon3", "AgentWeapons", string.Empty);
        // "Empty", "Shovel" and "Knife" at 1 each, an even three-way split.
        selection.CreateRandomElement(list, "Empty", 1);
        selection.CreateRandomElement(list, "Shovel", 1);
        selection.CreateRandomElement(list, "Knife", 1);
        list = selection.CreateRandomList("MorticianWeapon4", "AgentWeapons", string.Empty);
        // Suffixes 4 and 5 drop "Empty" and hold "Shovel" and "Knife" at 1 each.
        selection.CreateRandomElement(list, "Shovel", 1);
        selection.CreateRandomElement(list, "Knife", 1);
        list = selection.CreateRandomList("MorticianWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Shovel", 1);
        selection.CreateRandomElement(list, "Knife", 1);
        // The Musician lists hold "Empty" with 8 at all five suffixes.
        list = selection.CreateRandomList("MusicianWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("MusicianWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("MusicianWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("MusicianWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("MusicianWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("OfficeDroneWeapon1", "AgentWeapons", string.Empty);
        // "Empty" alone with 1. As the list's only element, it is the only name the list holds.
        selection.CreateRandomElement(list, "Empty", 1);
        list = selection.CreateRandomList("OfficeDroneWeapon2", "AgentWeapons", string.Empty);
        // "Empty" 2 against "Pistol" 1, a 2:1 split.
        selection.CreateRandomElement(list, "Empty", 2);
        selection.CreateRandomElement(list, "Pistol", 1);
        list = selection.CreateRandomList("OfficeDroneWeapon3", "AgentWeapons", string.Empty);
        // Suffixes 3 and 4 hold "Empty" and "Pistol" at 1 each, an even split.
        selection.CreateRandomElement(list, "Empty", 1);
        selection.CreateRandomElement(list, "Pistol", 1);
        list = selection.CreateRandomList("OfficeDroneWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 1);
        selection.CreateRandomElement(list, "Pistol", 1);
        list = selection.CreateRandomList("OfficeDroneWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 1);
        // "Pistol" rises to 2, so against "Empty" 1 the split is 2:1 in the pistol's favor, the
        // reverse of suffix 2.
        selection.CreateRandomElement(list, "Pistol", 2);
        // The Pastor lists hold "Empty" with 8 at all five suffixes.
        list = selection.CreateRandomList("PastorWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("PastorWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("PastorWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("PastorWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("PastorWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The Pimp lists hold "Empty" with 8 at all five suffixes.
        list = selection.CreateRandomList("PimpWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("PimpWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("PimpWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("PimpWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("PimpWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The Politician lists hold "Empty" with 8 at all five suffixes.
        list = selection.CreateRandomList("PoliticianWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("PoliticianWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("PoliticianWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("PoliticianWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("PoliticianWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // Like Judge, the Prostitute prefix and the Reporter prefix just below each have only a
        // suffix 1 list, holding "Empty" with 8.
        list = selection.CreateRandomList("ProstituteWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("ReporterWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("RobotWeapon1", "AgentWeapons", string.Empty);
        // "RocketLauncherInf" is passed as written, with 1. It is the only element in this list.
        selection.CreateRandomElement(list, "RocketLauncherInf", 1);
        list = selection.CreateRandomList("RobotWeapon2", "AgentWeapons", string.Empty);
        // Robot suffixes 2 to 5 hold only "Empty" with 8, unlike suffix 1.
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("RobotWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("RobotWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("RobotWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("ScientistWeapon1", "AgentWeapons", string.Empty);
        // "Empty" alone with 1 at Scientist suffix 1.
        selection.CreateRandomElement(list, "Empty", 1);
        list = selection.CreateRandomList("ScientistWeapon2", "AgentWeapons", string.Empty);
        // Suffixes 2 and 3 hold "Empty" and "Knife" at 1 each.
        selection.CreateRandomElement(list, "Empty", 1);
        selection.CreateRandomElement(list, "Knife", 1);
        list = selection.CreateRandomList("ScientistWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 1);
        selection.CreateRandomElement(list, "Knife", 1);
        list = selection.CreateRandomList("ScientistWeapon4", "AgentWeapons", string.Empty);
        // "Empty" is dropped here. "Knife" and "Chainsaw" are split evenly at 1 each.
        selection.CreateRandomElement(list, "Knife", 1);
        selection.CreateRandomElement(list, "Chainsaw", 1);
        list = selection.CreateRandomList("ScientistWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Knife", 1);
        // "Chainsaw" rises to 2, a 2:1 split against "Knife".
        selection.CreateRandomElement(list, "Chainsaw", 2);
        // The Shopkeeper lists hold "Empty" at suffix 1 and "Shotgun" alone, with 8, at suffixes 2
        // to 5.
        list = selection.CreateRandomList("ShopkeeperWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("ShopkeeperWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Shotgun", 0x08);
        list = selection.CreateRandomList("ShopkeeperWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Shotgun", 0x08);
        list = selection.CreateRandomList("ShopkeeperWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Shotgun", 0x08);
        list = selection.CreateRandomList("ShopkeeperWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Shotgun", 0x08);
        // The Slave lists hold "Empty" with 8 at all five suffixes.
        list = selection.CreateRandomList("SlaveWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("SlaveWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("SlaveWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("SlaveWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("SlaveWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The Slavemaster lists slide along a sequence of weapons: Sword, then Sword/Axe,
        // Sword/Axe/Sledgehammer, Axe/Sledgehammer/Chainsaw and finally Sledgehammer/Chainsaw,
        // every entry at 1.
        list = selection.CreateRandomList("SlavemasterWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Sword", 1);
        list = selection.CreateRandomList("SlavemasterWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Sword", 1);
        selection.CreateRandomElement(list, "Axe", 1);
        list = selection.CreateRandomList("SlavemasterWeapon3", "AgentWeapons", string.Empty);
        // Three weapons at 1 each. This list and suffix 4 are the only Slavemaster lists with
        // three entries.
        selection.CreateRandomElement(list, "Sword", 1);
        selection.CreateRandomElement(list, "Axe", 1);
        selection.CreateRandomElement(list, "Sledgehammer", 1);
        list = selection.CreateRandomList("SlavemasterWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Axe", 1);
        selection.CreateRandomElement(list, "Sledgehammer", 1);
        selection.CreateRandomElement(list, "Chainsaw", 1);
        list = selection.CreateRandomList("SlavemasterWeapon5", "AgentWeapons", string.Empty);
        // "Sword" and "Axe" are both absent here. Only "Sledgehammer" and "Chainsaw" remain, split
        // evenly.
        selection.CreateRandomElement(list, "Sledgehammer", 1);
        selection.CreateRandomElement(list, "Chainsaw", 1);
        // The Soldier lists hold one entry each: "Empty" at suffix 1, "Knife" at suffix 2 and
        // "MachineGun" at suffixes 3 to 5, all with 8.
        list = selection.CreateRandomList("SoldierWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("SoldierWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Knife", 0x08);
        list = selection.CreateRandomList("SoldierWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "MachineGun", 0x08);
        list = selection.CreateRandomList("SoldierWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "MachineGun", 0x08);
        list = selection.CreateRandomList("SoldierWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "MachineGun", 0x08);
        // Thief suffix 1 holds "Empty" alone with 8.
        list = selection.CreateRandomList("ThiefWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("ThiefWeapon2", "AgentWeapons", string.Empty);
        // Suffixes 2 to 5 each repeat this same list: "Empty", "Crowbar" and "Knife" at 1 each, an
        // even three-way split.
        selection.CreateRandomElement(list, "Empty", 1);
        selection.CreateRandomElement(list, "Crowbar", 1);
        selection.CreateRandomElement(list, "Knife", 1);
        list = selection.CreateRandomList("ThiefWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 1);
        selection.CreateRandomElement(list, "Crowbar", 1);
        selection.CreateRandomElement(list, "Knife", 1);
        list = selection.CreateRandomList("ThiefWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 1);
        selection.CreateRandomElement(list, "Crowbar", 1);
        selection.CreateRandomElement(list, "Knife", 1);
        list = selection.CreateRandomList("ThiefWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 1);
        selection.CreateRandomElement(list, "Crowbar", 1);
        selection.CreateRandomElement(list, "Knife", 1);
        // The Vampire lists hold "Empty" with 8 at all five suffixes.
        list = selection.CreateRandomList("VampireWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("VampireWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("VampireWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("VampireWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("VampireWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The Werewolf lists hold "Empty" with 8 at all five suffixes.
        list = selection.CreateRandomList("WerewolfWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("WerewolfWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("WerewolfWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("WerewolfWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("WerewolfWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The "WerewolfB" lists are separate from the Werewolf ones but hold the same single
        // "Empty" entry with 8.
        list = selection.CreateRandomList("WerewolfBWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("WerewolfBWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("WerewolfBWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("WerewolfBWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("WerewolfBWeapon5", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        // The Worker lists go from "Empty" alone to "Axe", then to "Sledgehammer" and "Chainsaw".
        list = selection.CreateRandomList("WorkerWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("WorkerWeapon2", "AgentWeapons", string.Empty);
        // "Empty" and "Axe" at 1 each, an even split.
        selection.CreateRandomElement(list, "Empty", 1);
        selection.CreateRandomElement(list, "Axe", 1);
        list = selection.CreateRandomList("WorkerWeapon3", "AgentWeapons", string.Empty);
        // "Axe" alone with 1.
        selection.CreateRandomElement(list, "Axe", 1);
        list = selection.CreateRandomList("WorkerWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Axe", 1);
        // "Axe" and "Chainsaw" at 1 each.
        selection.CreateRandomElement(list, "Chainsaw", 1);
        list = selection.CreateRandomList("WorkerWeapon5", "AgentWeapons", string.Empty);
        // "Axe" is replaced by "Sledgehammer", still alongside "Chainsaw" at 1 each.
        selection.CreateRandomElement(list, "Sledgehammer", 1);
        selection.CreateRandomElement(list, "Chainsaw", 1);
        // The Zombie lists are the last ones created, and they hold "Empty" with 8 at all five
        // suffixes.
        list = selection.CreateRandomList("ZombieWeapon1", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("ZombieWeapon2", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("ZombieWeapon3", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("ZombieWeapon4", "AgentWeapons", string.Empty);
        selection.CreateRandomElement(list, "Empty", 0x08);
        list = selection.CreateRandomList("ZombieWeapon5", "AgentWeapons", string.Empty);
        // This is the final call. After it the method returns, and every list created above holds
        // at least one element.
        selection.CreateRandomElement(list, "Empty", 0x08);
    }
}
