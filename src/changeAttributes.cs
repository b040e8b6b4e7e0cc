/*
 * Gives the corps_perso child a random colour, then grows the object from zero to a random size
 * and shrinks it back to zero. Start switches the object off right after its first activation, and
 * every activation runs OnEnable. OnEnable tints material slot 1, picks the size range from the
 * parent's name, and chains two one-second iTween scales through the backanimation callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class changeAttributes : MonoBehaviour {

	private					Transform body;
	    private					Material body_mat;
	    private					float scale_f;
	    private					Vector3 scale_v;
	    private					static Dictionary<string, int> bd;

		void Start () {
		    gameObject.SetActive(false);
		    return;
		}
		
		void OnEnable () {
		    //Modification de la couleur des personnages:
		    body = transform.FindChild("corps_perso");
		    if (body != null) {
		        body_mat = body.gameObject.renderer.materials[1];
		        body_mat.SetColor("_color", new Color(Random.value, Random.value, Random.value));
		    }
		
		    //Modification de la géantitude:
		    switch(transform.parent.name) {
		        // A parent name outside these four keeps scale_f at its last value, which is 0 on
		        // a first enable, so the object then stays at zero size.
		        case "inHouse":
		            scale_f = Random.Range(1.0f, 1.4f);
		            break;
		        case "onTheRoof":
		            scale_f = Random.Range(1.0f, 2);
		            break;
		        case "throughTheWindow":
		            scale_f = Random.Range(1.0f, 3);
		            break;
		        case "underHouse":
		            scale_f = Random.Range(1.0f, 4);
		            break;
		    }
		    scale_v = new Vector3(scale_f, scale_f, scale_f);
		
		    transform.localScale = Vector3.zero;
		    iTween.ScaleTo(gameObject, iTween.Hash("scale", scale_v, "time", 1f, "oncomplete", "backanimation"));
		}
		
		void backanimation () {
		    iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 1f, "delay", 1f));
		}

}
