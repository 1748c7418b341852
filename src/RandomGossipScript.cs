/*
 * Holds three options of four text lines each as public strings set in the inspector. The class
 * has no behaviour of its own, since Start and Update are empty.
 */
using UnityEngine;

public class RandomGossipScript : MonoBehaviour{
    
    public string Opt1Line1;
    public string Opt1Line2;
    
    public string Opt1Line3;
    public string Opt1Line4;



    public string Opt2Line1;
    public string Opt2Line2;

    public string Opt2Line3;
    public string Opt2Line4;


    public string Opt3Line1;
    public string Opt3Line2;

    public string Opt3Line3;
    public string Opt3Line4;
    
    // Start is called before the first frame update
    void Start(){
        
    }

    // Update is called once per frame
    void Update(){
        
    }
}
