/*
 * On clients that are not the server player, keeps a non-local agent's equipped weapon, body armor
 * and head armor in step with synced item names, and resolves its synced opponent ID to a local
 * Agent each frame. Screen effects go from a client through a command to the server, which relays
 * them by RPC to every client.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : NetworkBehaviour
{
	void Update ()
	{
		if(!gc.serverPlayer && agent != null && !agent.localPlayer)
        {
            // A null or empty synced name leaves the current weapon alone; only a differing name
            // triggers a re-equip.
            if(agent.inventory.equippedWeapon.invItemName != equippedWeapon && equippedWeapon != string.Empty && equippedWeapon != null)
            {
                EquipItem2(equippedWeapon, null);
            }

            // With no armor equipped locally, any non-empty synced name is equipped; otherwise
            // only a differing name causes a swap.
            if(agent.inventory.equippedArmor == null)
            {
                if (equippedArmor != string.Empty && equippedArmor != null)
                {
                    EquipItem2(equippedArmor, null);
                }
            }
            else
            {
                if (agent.inventory.equippedArmor.invItemName != equippedArmor && equippedArmor != string.Empty && equippedArmor != null)
                {
                    EquipItem2(equippedArmor, null);
                }
            }

            if (agent.inventory.equippedArmorHead == null)
            {
                if (equippedArmorHead != string.Empty && equippedArmorHead != null)
                {
                    EquipItem2(equippedArmorHead, null);
                }
            }
            else
            {
                if (agent.inventory.equippedArmorHead.invItemName != equippedArmorHead && equippedArmorHead != string.Empty && equippedArmorHead != null)
                {
                    EquipItem2(equippedArmorHead, null);
                }
            }

            if (opponentID != previousOpponentID)
            {
                // An invalid ID clears the opponent at once.
                if (opponentID == NetworkInstanceId.Invalid)
                {
                    agent.opponent = null;
                    previousOpponentID = opponentID;
                }
                else
                {
                    GameObject opponentObject = ClientScene.FindLocalObject(opponentID);
                    // If the object is not found on this client yet, previousOpponentID stays
                    // unchanged, so the lookup is retried next frame.
                    if (opponentObject != null)
                    {
                        agent.opponent = opponentObject.GetComponent<Agent>();
                        previousOpponentID = opponentID;
                    }
                }
            }
        }
	}

    [Command]
    public void CmdScreenEffect(byte effectNameByte)
    {
        RpcScreenEffect(effectNameByte);
    }

    [ClientRpc]
    public void RpcScreenEffect(byte effectNameByte)
    {
        // Clients where this agent is the local player skip the effect; byte codes other than 1, 2
        // and 3 do nothing.
        if(!agent.localPlayer)
        {
            switch(effectNameByte)
            {
                case (byte)1:
                    gc.levelFeelingsScript.HarmAtInterval();
                break;
                case (byte)2:
                    // Restarts the FadeSplit state from its beginning on layer 0.
                    gc.mainGUI.fader.GetComponent<Animator>().Play("FadeSplit", 0, 0f);
                break;
                case (byte)3:
                    gc.levelFeelingsScript.PlayGiantBombAnimation();
                break;
            }
        }
    }
}
