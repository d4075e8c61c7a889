using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;




/// <summary>
/// Handles movement, jumping with a short grace time after leaving the ground, gravity toggling,
/// score display, and ending the run on contact with an enemy.
/// </summary>
public class Scr_Player : MonoBehaviour
{
    //Creamos las variables del RigidBody, el Salto, la Velocidad y la Gravedad
    public Rigidbody2D rb;
    public float Jump;
    public float MovementSpeed;
    public float TimeInAir;
    [SerializeField]
    private LayerMask capaSuelo;
    public float Gravity;
    
    //texto en pantalla del jugador
    public Text Puntuacion;
    public Text Gravedad;
    public int Puntos;
    /// <summary>
    /// Static so the score survives the scene load and the end screen can read it.
    /// </summary>
    public static int PuntosFinales;
    
    void Start()
    {
        // This sets the low-gravity state that the Shift toggle compares against.
        rb.gravityScale = 0.5f; //Asignamos un valor 0.5 a la gravedad para danos un inicio de partida
                                //con valores predeterminados
    }

    void Update()
    {   //Creamos un vector3 que recibe como parametros el "Axis" en la axis que se quiera mover puede ser
        //desde el input axis o el raw axis, nosotros aqui generamos un valor de raw axis en el eje x
        rb.velocity = new Vector3(Input.GetAxisRaw("Horizontal") * MovementSpeed, rb.velocity.y,0);

        //Aqui creamos un rayo que actuara como suelo en juego asignandole un punto de inicio
        //se crea en un vector2 ya que no nos interfiere que la coordenada en z 
        //que es lo que estamos evitando al transformar el punto d empresa transform a un v2
        //declaramos la direccion en la que debe de estar apuntando
        //la distancia que debe de tener un rayo
        //layermask que sera la capa que marcara como suelo
        RaycastHit2D suelo = Physics2D.Raycast(transform.position, Vector2.down, 0.5f, capaSuelo);

        if (suelo)
        {
            TimeInAir = 0f;
        }
        else
        {   //Esto nos permite tener un pequeno tiempo de separacion entre el suelo y que el quad este en el aire
            // This counts time since last grounded, which drives the late-jump window below.
            TimeInAir += Time.deltaTime;
        }


        //El input nos permite leer que tecla se esta presionando, se puede usar tanto de forma direccional
        //como de forma puntual como sera el caso del quad
        //KeyCode.-- entre lo anterior separado por una ,

        if (Input.GetKeyDown(KeyCode.Space))
        {
            // A jump is allowed while grounded or within 0.25 seconds of leaving the ground, e.g.
            // after running off a ledge.
            if (suelo)
            {   //permite al rigidbody "saltar" generando una fuerza en el eje Y, el resto de ejes tiene que
                //tiene que tener la misma velocidad para que el resto de eejs no puedan interferir en el quad
                rb.velocity = new Vector2(rb.velocity.x, Jump);
            }else if(TimeInAir < 0.25f)
            {
                rb.velocity = new Vector2(rb.velocity.x, Jump);
            }
        }


        // The toggle compares exactly against 0.5, so any other gravity value set elsewhere
        // switches to 0.5 on the next press.
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {   //Asignamos la opcion de cambiar la escala de la gravedad para tener mayor dificultad
            //de juego a medio de partida
            if (rb.gravityScale == 0.5f)
            {   //Si la gravedad es 0.5 sera cambiada a 2
                rb.gravityScale = 2f;
                Gravedad.text = "G Alta";
            }
            else
            {                   //En caso contrario la gravedad pasa a ser 0.5
                rb.gravityScale = 0.5f;
                Gravedad.text = "G Baja";
            }

        }

        //En pantalla aparecera el numero de puntos conseguidos por el jugador
        Puntuacion.text = Puntos.ToString("");
    }                  //Se evita mostrar texto al numero de punttos con el string vacio



    void OnCollisionEnter2D(Collision2D collision)
    {
        // The match is on the exact object name, so enemies must keep the name "Enemy".
        if (collision.gameObject.name == "Enemy")
        {
            // Stored before the load because this object is destroyed with the scene.
            PuntosFinales = Puntos;
            SceneManager.LoadScene("Final");
        }
    }

}
