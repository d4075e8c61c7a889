using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the score stored by the player before the end scene loaded.
/// </summary>
public class ShowLastTIme : MonoBehaviour
{
    public Text Score;

    // Start is called before the first frame update
    void Start()
    {   //En la pantalla de final aparecera la ultima puntuacion conseguida "El int PuntosFinales"
        // This is 0 if the scene opens without a run having ended first.
        Score.text = "Score: " + Scr_Player.PuntosFinales.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
