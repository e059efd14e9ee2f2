using UnityEngine;

/*Essa classe mostra na tela um contador para o player saber o momento em que a forma dele muda.
 */
public class Clock : MonoBehaviour
{

    /*
     * Pega uma variavel definida na classe EvoController e joga no texto da tela
     */
    public GameObject EvoControler;

    // Start is called before the first frame update
    void Start()
    {

    }

    void OnGUI()
    {
        float counter = EvoControler.GetComponent<EvoControler>().clock;
        // This value counts up once per second and drops back to 1 at each form change.
        GUI.Label(new Rect(100, 100, 100, 40), counter.ToString());
    }

}
