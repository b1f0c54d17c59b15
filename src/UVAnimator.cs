/*
 * Picks one material from the mesh renderer at start, then each frame, unless the game state is
 * Started, passes it to Tools.UVAnimator with speed and axis.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class UVAnimator : MonoBehaviour {
    public bool sharedMaterial=false;
    public int materialIndex=0;
    public float speed = 1;
    public Axis axis;

    private Material mat;

    void Start() {
        // Shared material changes reach every renderer using it; materials gives this renderer its
        // own copy.
        if(sharedMaterial) {
            mat = GetComponent<MeshRenderer>().sharedMaterials[materialIndex];
        } else {
            mat = GetComponent<MeshRenderer>().materials[materialIndex];
        }
    }

    void Update() {
        if(GameManager._this.GameState == GameState.Started) return ;

        Tools.UVAnimator(mat,speed,axis);
    }
}
