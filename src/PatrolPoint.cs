/*
 * Marks a point, numbered within a numbered patrol route, as a playfield object. Its network
 * serialization adds no fields and passes everything to the base class.
 */
using UnityEngine;
using UnityEngine.Networking;

public class PatrolPoint : PlayfieldObject {

    public int patrolNum;
    public int pointNum;

	// Use this for initialization
	void Start ()
    {
	}

    void UNetVersion() { }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool wrote = false;

        bool baseWrote = base.OnSerialize(writer, forceAll);

        return wrote || baseWrote;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
    }
}
