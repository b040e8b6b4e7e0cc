using UnityEngine;
using System.Collections;

public class onTouchAction_character : MonoBehaviour, IonTouchAction {

                private ParticleSystem partSyst;
                
                /// <summary>
                /// Adds one point to the score of the catch game that is playing (randomCharacter or
                /// randomCharacter_v1) and hides the caught character until that game re-enables its
                /// renderers on the next spawn.
                /// </summary>
                public void actionToRun(){
                                randomCharacter.points++;
                                randomCharacter_v1.points++;
								
                                transform.parent.FindChild("bille_oeil_perso").GetComponent<MeshRenderer>().enabled = false;
                                transform.parent.FindChild("chapeau_perso").GetComponent<MeshRenderer>().enabled = false;
                                transform.parent.FindChild("corps_perso").GetComponent<MeshRenderer>().enabled = false;
                                
                                if(transform.parent.FindChild("child_perso") != null){
                                    transform.parent.FindChild("child_perso").gameObject.SetActive(false);
                                }
								
								partSyst = transform.parent.FindChild("corps_perso").FindChild("particules_clicPersonnage").GetComponent<ParticleSystem>();
								// Restarts the emitter that the spawn code cleared and stopped.
								partSyst.enableEmission = true;
								partSyst.Play();
							
								// Emission stops after one particle lifetime; particles already
								// emitted live out their lifetime.
								StartCoroutine(wait(partSyst.startLifetime));
                }

                IEnumerator wait(float sec){
                	yield return new WaitForSeconds(sec);
					partSyst.Stop();
                }
}
