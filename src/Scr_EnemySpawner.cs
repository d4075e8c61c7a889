using UnityEngine;


/// <summary>
/// Spawns Enemy at the origin every WaitTime seconds.
/// </summary>
public class Scr_EnemySpawner : MonoBehaviour
{
    public GameObject Enemy; //Variable del objeto que vamos a instanciar

    public float Timer; //Timer para controlar cuando se instancia el objeto
    public float WaitTime; //El tiempo que tiene que pasar entre instancias del gameobject

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {                       //Aqui instanciamos el gameobject
        // A Timer of 0 or less at the start spawns on the first frame.
        if (Timer <= 0)     //Comprobamos si el timer ha llegado a 0 para que se instancie el objeto
        {
            Instantiate(Enemy, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
            Timer = WaitTime;
        } 
                           


        // Decrementing after the check means the next spawn comes about WaitTime seconds later,
        // e.g. 2 seconds at a WaitTime of 2.
        Timer -= Time.deltaTime;//Restamos el tiempo deltatime para que el tiempo 
                                //resetee y podamos instaciar un nuevo objeto

    }
}
