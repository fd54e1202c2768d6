/*
 * After a collider named Bola enters this object's trigger, moves every object in objeto along one
 * direction by about distancia, at velMovimiento units per second. Index 0 starts at once and each
 * later index starts delayStart seconds after the one before. An object that has nearly travelled
 * distancia is snapped to whole coordinates, and snapping the last index ends the run.
 */
using UnityEngine;

public class MueveObjetos : MonoBehaviour
{

    public Direction direction;
    private Vector3 dir;
    public GameObject[] objeto;
    public float velMovimiento = 5;
    public int distancia = 1;
    public float delay = 0.1f;
    private bool mueve;
    private float[] cantMovido;
    private float delayCount = 0;
    private float delayStart;
    private int indiceDelay = 0;

	// Use this for initialization
	void Start ()
    {
        
        delayStart = delay;

        cantMovido = new float[objeto.Length];

        for(int i = 0; i < objeto.Length; i++)
        {
            cantMovido[i] = 0;
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if (mueve)
        {
            switch (direction)
            {
                case Direction.Left:
                    dir = Vector3.left;
                    break;

                case Direction.Right:
                    dir = Vector3.right;
                    break;

                case Direction.Up:
                    dir = Vector3.up;
                    break;

                case Direction.Down:
                    dir = Vector3.down;
                    break;

                case Direction.Forward:
                    dir = Vector3.forward;
                    break;

                case Direction.Back:
                    dir = Vector3.back;
                    break;
            }

            // One more index is released each time elapsed time reaches the threshold, which then
            // advances by delayStart: with delay 0.1, index 1 starts at 0.1 s and index 2 at 0.2
            // s, at most one per frame.
            delayCount += 1 * Time.deltaTime;

            if (delayCount >= delay)
            {
                indiceDelay++;
                delay += delayStart;
            }

            for (int i = 0; i < objeto.Length; i++)
            {
                // The 0.2 margin ends the move early, for distancia 1 after 0.8, and for an object
                // starting on whole coordinates the rounding below closes the gap.
                if (cantMovido[i] >= distancia - 0.2f)
                {
                    objeto[i].transform.position = new Vector3(Mathf.Round(objeto[i].transform.position.x), Mathf.Round(objeto[i].transform.position.y), Mathf.Round(objeto[i].transform.position.z));
                    // Only the last index clears mueve; with an empty objeto array nothing does,
                    // so mueve stays true.
                    if (i + 1 == objeto.Length)
                    {
                        mueve = false;
                        print(objeto.Length + " " + gameObject.name);
                    }
                }
                else
                {
                    if (i <= indiceDelay)
                    {
                        objeto[i].transform.Translate(dir * Time.deltaTime * velMovimiento);
                        cantMovido[i] += Time.deltaTime * velMovimiento;
                        
                    }
                }

                                
            }

        }

       
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Bola")
        {
            
            mueve = true;
        }
    }
}
