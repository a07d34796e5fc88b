using UnityEngine;

public class ParticleEffect : MonoBehaviour {

    ParticleSystem ps;

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    // Use this for initialization
    void Start () {
        ps = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
        // ps stays null until Start runs. Once every particle has died, the object returns to its
        // pool.
        if (ps && !ps.IsAlive())
        {
            gameObject.Recycle();
        }
    }
}
