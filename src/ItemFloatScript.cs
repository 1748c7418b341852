/*
 * Bobs an object up and down around its starting height: Start fixes a band DiffY either side and
 * picks a random first direction, and Update moves it at Speed units per second, reversing once it
 * passes an edge.
 */
using UnityEngine;

public class ItemFloatScript : MonoBehaviour
{
    public float DiffY;
    private float MaxY;
    private float MinY;
    public float Speed;
    public enum GoingWhere
    {
        Downing,
        Upping,
    }
    public GoingWhere Going;
    // Start is called before the first frame update
    void Start()
    {
        MinY = transform.position.y - DiffY;
        MaxY = transform.position.y + DiffY;
        
        // Random.Range on ints excludes 200, so values 0 to 99 out of 200 go down, giving an even
        // split.
        if (Random.Range(0, 200) < 100)
        {
            Going = GoingWhere.Downing;
        }
        else
        {
            Going = GoingWhere.Upping;
        }
    }

    // Update is called once per frame
    void Update()
    {
        switch (Going)
        {
            case GoingWhere.Downing:

                if(this.transform.position.y < MinY)
                {
                    Going = GoingWhere.Upping;
                }

                this.transform.Translate(Vector3.down * Speed * Time.deltaTime);
                break;
            case GoingWhere.Upping:

                if (this.transform.position.y > MaxY)
                {
                    Going = GoingWhere.Downing;
                }

                this.transform.Translate(Vector3.up * Speed * Time.deltaTime);
                break;
        }
    }
}
