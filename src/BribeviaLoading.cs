using UnityEngine;

/// <summary>
/// This script is placed in the empty rotating object during 
/// loading scene and makes the loading sequence.
/// </summary>
public class BribeviaLoading : MonoBehaviour {

    public GameObject timuzlogo;
    public GameObject plystore;
    public TextMesh loadingTxt;


    void Awake()
    {
        loadingTxt.text = "Loading.";
        iTween.FadeTo( plystore , iTween.Hash("a",0, "time" , 1.5 , "delay" , 0));
        // The logo starts fully transparent and fades in over 2 seconds, after a 2 second delay.
        iTween.FadeFrom( timuzlogo  , iTween.Hash("a" , 0 , "time" , 2 , "delay" , 2) );
        InvokeRepeating("loadingprogress" , 1f , 0.5f);

        
    }
    void Update()
    {
        // Turns 3 degrees every frame, so the speed depends on frame rate.
        transform.Rotate(Vector3.back * 3);

    }
    void loadingprogress()
    {
        loadingTxt.text = loadingTxt.text + ".";
        // "Loading." is 8 characters, so the caption shows one to three dots; the fourth dot makes
        // 11 characters and resets it.
        if(loadingTxt.text.Length > 10){
            loadingTxt.text = "Loading.";
        }
        
    }
}
