/*
 * Finds this object's transform, its first child's tk2dSprite and that sprite's MeshRenderer once
 * in Awake, and keeps them in public fields.
 */
using UnityEngine;

public class TargetImage : MonoBehaviour
{
    public int alphaVal;
    public tk2dSprite spr;
    public Transform tr;
    public Agent agent;
    public MeshRenderer meshRenderer;

    private void Awake()
    {
        tr = transform;
        // GetChild(0) throws if the object has no children, so the sprite must sit on the first
        // child.
        spr = tr.GetChild(0).GetComponent<tk2dSprite>();
        meshRenderer = spr.GetComponent<MeshRenderer>();
    }

    private void Start ()
    {

    }
}
