using UnityEngine;


/// <summary>
/// Spins and falls each frame, with a random horizontal flip chosen once at spawn.
/// </summary>
public class Scr_Enemy : MonoBehaviour
{
    //Creamos las variables publicas que usaremos en el script
    public float VelocidadRot;
    public float VelocidadBajada;
    public GameObject Enemy;
    public int RandomScale;



    void Start()
    {
        // Random.Range with int bounds excludes the max, so this yields 0 or 1 with equal chance.
        if (Random.Range(0, 2) == 0) //Si el valor es 0 el numero de escala sera 1
        {              //se le adjudica un valor aleatorio que puede ser 0 o 1
            RandomScale = 1;
        }
        else                           //En caso contrario el numero de escala sera -1
        {
            RandomScale = -1;
        }
        // A scale of -1 on x mirrors the object, so half the enemies face the other way.
        transform.localScale = new Vector3(RandomScale, 1, 1); //Al generar cambiamos la escala en x del objeto para que,
    }                                                          //lado al que apunte. Caso de ser cubo apuntaria al contrario


    /// <summary>
    /// The fall uses VelocidadBajada directly, so it must be negative for the enemy to move down.
    /// </summary>
    void Update()
    {   //el componente rotate es el que se encarga de que el enemigo rote
        Enemy.transform.Rotate(0, 0, VelocidadRot * Time.deltaTime);
        //Aplicamos velocidad de forma negativa a transform para que el objeto se mueva en el eje y
        transform.position += new Vector3(0, VelocidadBajada * Time.deltaTime, 0);
        //Una vez que hayan llegado a una determinada altura se eliminaran del juego
        if (Enemy.transform.position.y <= -5)
            Destroy(gameObject);

    }
}
