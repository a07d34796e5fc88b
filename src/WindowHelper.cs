/*
 * Companion object for a Window, reached through `window`. Start makes it not a real object,
 * non-interactive, unclickable, passable by bullets and melee, and of no interest. It has no
 * synced state beyond its base class.
 */
using UnityEngine;
using UnityEngine.Networking;

public class WindowHelper : ObjectReal
{
    /// <summary>
    /// Assigned by Window.Start on clients when the window finds this helper as its child.
    /// </summary>
    public Window window;


    protected override void Start()
    {
        base.Start();

        notRealObject = true;
        Networkinteractable = false;
        mouseable = false;
        bulletsCanPass = true;
        meleeCanPass = true;
        noInterest = true;
    }
    // ----- low level serialization. auto-generated -----
    private void UNetVersion()
    {
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool flag = false;
        bool flag2 = base.OnSerialize(writer, forceAll);
        return flag || flag2;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
    }
}
