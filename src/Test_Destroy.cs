using UnityEngine;
using System.Collections;

public class Test_Destroy : MonoBehaviour {

    /// <summary>
    /// Player state is reset to Exploring on click so movement resumes before the object goes away.
    /// </summary>
    public Explore_Movement Vuelve;

    private IEnumerator Destroyer()
    {
        yield return new WaitForSeconds(1);
        // Returned to the pool after one second rather than destroyed.
        ObjectPool.Recycle(this);
    }

    void OnMouseDown()
    {
        Vuelve.Over_State = Explore_Movement.Player_States.Exploring;
        StartCoroutine(Destroyer());
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
