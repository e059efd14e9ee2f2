using UnityEngine;

/*
 * Essa classe funciona para definir o codigo dos blocos de gelo, sendo ele qeu vai cair quando o jogador passa
 * e destruir quando chegar no chão, protegendo o player na colisão.
 */ 
public class Ice : MonoBehaviour
{
    //Referenciando o corpo do objeto, para indicar dinamicidade, ou seja gravidade.
    private Rigidbody2D rb;
    //Referenciando o objeto do player para ter a exata captura da colisão.
    public GameObject player;

    //Procurando no Scene um objeto com o nome de "main_char" que representa o player e então iniciando os objetos da Classe.
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.Find("main_char");
    }

    //Quando uma colisão ocorre verificando se a tag do jogador é "player" então indica se deve cair ou não, 
    //pois o player passando por cima faz a estrutura do gelo cair.
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            // Turning off kinematic hands the block to gravity, so it falls once a "Player"-tagged
            // object enters its trigger.
            rb.isKinematic = false;

        }

    }

    //Após colidir a estrutura com um objeto, ela tem que ser destruída para conseguir ser operada num próximo momento, pois o ciclo de amostra sendo operado dentro da 
    //estrutura reflete que ela vai para onde o jogador se encontra.
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {

            // Only touching "Ground" removes the block; hitting the player or anything else leaves
            // it in place.
            Destroy(gameObject);
        }
    }

}
