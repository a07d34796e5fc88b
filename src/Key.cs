/*
 * A Key is an Item with no use action and no per-frame logic; its network state is exactly what
 * the Item base class writes and reads.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Key : Item {

	void Start () {
	}

	public override void UseItem() {
    }

    void Update () {
	}

    void UNetVersion() {
    }

    public override bool OnSerialize (NetworkWriter writer, bool forceAll) {
        bool isWritten = base.OnSerialize(writer, forceAll);

        return isWritten;
    }

    public override void OnDeserialize (NetworkReader reader, bool initialState) {
        base.OnDeserialize(reader, initialState);
    }
}
