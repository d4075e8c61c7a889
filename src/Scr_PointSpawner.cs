using UnityEngine;


/// <summary>
/// Places new points at random positions when a point is collected.
/// </summary>
public class Scr_PointSpawner : MonoBehaviour
{
    public GameObject Points; //Variable del objeto que vamos a instanciar

    public float Timer; //Timer para controlar cuando se instancia el objeto
    public float WaitTime; //El tiempo que tiene que pasar entre instancias del gameobject

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        

    }

    /// <summary>
    /// This runs only when called by a collected point, never on a timer.
    /// </summary>
    public void newpoint()
    {   //Random asignara a los puntos una posicion aleatoria entre un rango numerico dentro de los limites
        //de pantalla
        float Dis = Random.Range(-8f, 8f);
        // The int overload gives whole values from -4 to 3, while x is a float anywhere in -8 to
        // 8.
        float alt = Random.Range(-4, 4);

        // Euler(0,0,0) is the identity rotation, so points spawn unrotated.
        Instantiate(Points, new Vector3(Dis, alt, 0), Unity.Mathematics.quaternion.Euler(0, 0, 0));
        //Las variables Dis y alt son las encargadas de pasar a la posicion del objeto de puntos un valor en el eje
        //x y en el y (que en este caso es con valores aleatorios)
    }
}
