/*
 * Holds one player's input bindings as serializable strings, one per action: movement, aiming,
 * menu selection, combat, menus, item slots and abilities. It contains no logic.
 */
using UnityEngine;

[System.Serializable]
public class ControllerScheme {

    public string leftKey, rightKey, downKey, upKey;
    public string aimLeftKey, aimRightKey, aimDownKey, aimUpKey;
    public string selectLeftKey, selectRightKey, selectDownKey, selectUpKey;
    public string selectNext, selectPrev, attack, cancel, specialAbility;
    public string interact, inventory, quests, stats;
    public string useItem, useHealth;

    public string itemA, itemB, itemX, itemY;

    public string item1, item2, item3, item4, item5, menu;

}
