/*
 * A pooled temporary light whose look is chosen by lightType. SetupLight plays the matching
 * animation and, one frame later, gives the LightSprite renderer one of two static shared
 * materials, one where walls block the light and one where they do not. The two materials are
 * built once for all instances from the first light that needs them. LightFade detaches the light
 * and fades its alpha before returning it through RecycleMe.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LightTemp : MonoBehaviour {
    public GameController gc;
    public Transform tr;
    public GameObject go;
    public Agent playerAgent;
    public Agent playerAgent2;
    public Light myLight;
    public Light mySpriteLight;
    public int lightRange;
    public Light2D.LightSprite fancyLight;
    public Renderer fancyLightRenderer;
    public bool wallsBlock;
    public string lightType;
    public Animator animator;
    public Sprite pointLight6;

    /// <summary>
    /// Shared by every LightTemp; setMaterials records that they have been built.
    /// </summary>
    public static Material wallCollisionMaterial;
    public static Material noWallCollisionMaterial;
    public static bool setMaterials;

	void Awake () {
        gc=GameController.gameController;
        go=gameObject;
        tr=transform;
        playerAgent=gc.playerAgent;
        playerAgent2=gc.playerAgent2;
        myLight=GetComponent<Light>();
        animator=GetComponent<Animator>();
        try {
            fancyLight = tr.GetComponentInChildren<Light2D.LightSprite>();
            // Errors from a missing child are swallowed, leaving fancyLight or its renderer null.
            fancyLightRenderer = fancyLight.GetComponent<Renderer>();
        }
        catch {

        }
	}

    void OnEnable() {
    }

    void OnDisable() {

    }

    public void RecycleMe() {
        try {
            // Any exception thrown by Recycle is ignored.
            gameObject.Recycle();
        }
        catch {

        }
    }

    public void SetupLight() {
        wallsBlock=false;
        // Skipped when there is no LightSprite child, like the null checks below.
        if (fancyLight!=null) {
            fancyLight.transform.localPosition=Vector3.zero;
        }

        // Lamp, Explosion and GunFlash block light at walls when a LightSprite exists; Item and
        // unknown types play no animation.
        switch (lightType) {
            case ("Item"):
                break;
            case ("Lamp"):
                if (fancyLight!=null) {
                    wallsBlock=true;
                }
                animator.Play("Lamp");
                break;
            case ("BulletNormal"):
                animator.Play("Bullet");
                break;
            case ("BulletShotgun"):
                animator.Play("ShotgunBullet");
                break;
            case ("BulletRocket"):
                animator.Play("Bullet");
                break;
            case ("BulletFire"):
                animator.Play("FlamethrowerLight");
                break;
            case ("BulletGhostBlaster"):
                animator.Play("GhostBlasterLight");
                break;
            case ("Explosion"):
                if (fancyLight!=null) {
                    wallsBlock=true;
                }
                animator.Play("Explosion");
                break;
            case ("GunFlash"):
                if (fancyLight!=null) {
                    wallsBlock=true;
                }
                animator.Play("GunFlash");
                break;
            case ("Fire"):
                animator.Play("FireStart");
                break;
            default:
                break;
        }

        // Should light pass through objects
        if (!wallsBlock && fancyLight!=null) {
            StartCoroutine(SetNoWallCollisions());
        }
        else {
            StartCoroutine(SetWallCollisions());
        }

        tr.localScale=Vector3.one;
    }

    public void StartFireAnim() {
        animator.Play("Fire");
    }

    public void LightFade() {
        tr.SetParent(gc.lightsNest.transform);
        animator.Stop();
        StartCoroutine(LightFade2());
    }

    IEnumerator LightFade2() {
        // Alpha drops by .05 after each fixed update, so a light at full alpha fades in about 20
        // steps before it is recycled.
        while (fancyLight.Color.a>0) {
            yield return new WaitForFixedUpdate();
            fancyLight.Color = new Color(fancyLight.Color.r, fancyLight.Color.g, fancyLight.Color.b, fancyLight.Color.a-.05f);
        }

        RecycleMe();
    }

    public IEnumerator SetNoWallCollisions() {
        yield return null;

        SetupMaterials();

        // Apply no wall collision material
        fancyLightRenderer.sharedMaterial = noWallCollisionMaterial;
    }

    public IEnumerator SetWallCollisions() {
        yield return null;

        SetupMaterials();

        // Apply wall collision material
        fancyLightRenderer.sharedMaterial = wallCollisionMaterial;
    }

    public void SetupMaterials() {
        if (!setMaterials) {
            // Shader#1 default
            wallCollisionMaterial = fancyLight.GetComponent<Renderer>().material;
            wallCollisionMaterial.SetFloat("_ObstacleMul", 500);

            // Shader#2 
            noWallCollisionMaterial = (Material)GameObject.Instantiate(wallCollisionMaterial);
            noWallCollisionMaterial.SetFloat("_ObstacleMul", 0);

            setMaterials=true;
        }
    }
}
