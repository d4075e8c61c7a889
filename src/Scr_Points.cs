using UnityEngine;


/// <summary>
/// One pickup, which scores and asks the spawner for the next point when the player touches it.
/// </summary>
public class Scr_Points : MonoBehaviour
{
    public float Timer; //Timer para controlar cuando se instancia el objeto
    public float WaitTime; //El tiempo que tiene que pasar entre instancias del gameobject

    public Scr_PointSpawner scr_PointSpawner;


    // Start is called before the first frame update
    void Start()
    {
        // Picks the first spawner found, so only one should exist in the scene.
        scr_PointSpawner = FindObjectOfType<Scr_PointSpawner>();
    }

    // Update is called once per frame
    void Update()
    {   //Restamos el tiempo del deltaTime al timer para que la variable se pueda reinicializar
        if(Timer>0)Timer -= Time.deltaTime;
        // Clamped to exactly 0 because the pickup check below tests for equality with 0.
        if (Timer < 0) Timer = 0;
    }

    //Si el personaje, al impactar contra objetos que marca la layer points y determine si ha colisionado con el 
    //name player
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The match is on the exact object name "Player", which is also used to find the score
        // holder.
        if (collision.gameObject.name == "Player")
        {           //En caso afirmativo el objeto a destruira
            // Destroy takes effect at frame end, so the rest of this method still runs.
            Destroy(gameObject);

            //se comprueba si el timer esta a 0
            if(Timer ==  0)
            {           //Se llama a la instancia del scr_Spawner que va a instanciar el siguiente
                // Each point spawns its successor, so scoring continues only while this chain is
                // unbroken.
                scr_PointSpawner.newpoint(); //gameobject de points
                //Se accede a la variable points del personaje y se aumenta el punto
                GameObject.Find("Player").GetComponent<Scr_Player>().Puntos++;
                //Indicamos a los puntos que tiene que esperar para volver a ser cogido, asi evitamoos que al
                //contar con varios scripts de spawn, puedan aparecer varios puntos en pantalla a la vez
                Timer = WaitTime; //y al ser detectados otorgen la misma puntuacion mas de una vez
            }



        }

    }

}
