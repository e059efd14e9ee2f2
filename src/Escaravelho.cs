using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player creature. It reads the form number from EvoControler every frame and enables walking,
/// jumping, dashing or flight to match.
/// </summary>
public class Escaravelho : MonoBehaviour
{
    [SerializeField]
    public float moveSpeed = 5f;
    public Animator animator;
    public AudioSource audioFootSteps;
    public GameObject EvoControler;
    public float flightSpeed;
    public float dashSpeed;
    public float jumpSpeed;

    private bool isJumping = true;
    private bool isDashing;
    public GameObject Interface;
    public GameObject RIPPannel;
    public GameObject WINPannel;

    public bool facingRight = true; //Flag da direção do player para a animação

    // Start is called before the first frame update
    void Start()
    {
       //Ajusta a direção inicial do player para a direita
       Vector3 theScale = transform.localScale;
       // This negation pairs with facingRight starting true; flip() negates x again on each turn,
       // so the two must stay in step.
       theScale.x *= -1;
       transform.localScale = theScale;
    }

    // Update is called once per frame
    void Update()
    {
        int evo = EvoControler.GetComponent<EvoControler>().evolution;
        moveH();
        updateEvo(evo);
        
        // Speeds are reassigned every frame. A form value outside 1 to 3 leaves moveSpeed
        // unchanged and allows only walking.
        switch (evo) {
            case 1:
                moveSpeed = 2;
                jump();
                break;

            case 2:
                moveSpeed = 3;
                jump();
                dash();
                break;

            case 3:
                // Because isJumping stays true while flying, the first jump after changing back to
                // larva needs a trigger contact first.
                isJumping = true;
                moveSpeed = 4;
                flight();
                break;

            default:
                break;
        }
    
    }

    public void updateEvo(int evo) {
        animator.SetInteger("evo", evo);
    }

    /* Método de movimento horizontal 
     * com este método conseguimos movimentar o player para a esquerda ou para a direita 
     * é importante lembrarmos que nossa movimentação é a mesma para todos os estágio
     * a forma muda mas os comando de movimentação são os mesmo.
     */
    private void moveH()
    {
        float horizontal = Input.GetAxis("Horizontal");
        if (horizontal != 0 && !audioFootSteps.isPlaying)
        {
            audioFootSteps.Play();
        }

        Vector3 movement = new Vector3(horizontal, 0f, 0f);

        // Scaled by deltaTime, so speed is in units per second: full input at moveSpeed 3 covers 3
        // units a second.
        transform.position += movement * Time.deltaTime * moveSpeed;

        animator.SetFloat("speed", Mathf.Abs(horizontal));
        // se o valor horizontal for maior que zero renderizamos o personagem para apontar para a direita 
        if (horizontal > 0 && facingRight == false || horizontal < 0 && facingRight)
        {
            // caso o valor horizontal for menor que zero renderizamos o personagem para apontar para a esquerda
            flip();
        }
    }

    /* Esse método pega o sprite velho e renderize um novo player com a direção corrigida 
     */
    private void flip()
    {
        // facingRight must change together with the scale sign, or the test in moveH would flip
        // again on the next frame.
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    /* Esse método é a funcionalidade do pulo do player 
     */
    private void jump()
    {
        // se a Barra de espaço for pressionada e o player não estiver pulando 
        // o movimento de pulo do player é executado 
        if (Input.GetKeyDown(KeyCode.Space) && !isJumping)
        {
            isJumping = true;
            // A one-off force per key press, so jump height depends on jumpSpeed and the body's
            // mass.
            GetComponent<Rigidbody2D>().AddForce(Vector2.up * jumpSpeed);
        }
    }

    private void dash()
    {
        //Input para apertar o botão X e realizar a recarga, limitando a aceleração
        if (Input.GetKeyDown(KeyCode.X) && !isDashing)
        {
            //Verifica para onde está andando para realizar a aceleração
            if (facingRight)
            {
                GetComponent<Rigidbody2D>().AddForce(Vector2.right * dashSpeed);
            }
            else
            {
                GetComponent<Rigidbody2D>().AddForce(Vector2.left * dashSpeed);
            }

            //Chama o recharge
            isDashing = true;
            // The coroutine is started by name, so renaming dashCoolDown breaks it without a
            // compile error.
            StartCoroutine("dashCoolDown"); 
        }
    }

    //Determina o tempo de carga do ataque (dash especial do segundo estágio)
    IEnumerator dashCoolDown()
    {
        // Blocks another dash for one second after each dash.
        yield return new WaitForSeconds(1);
        isDashing = false;
    }

    /*
     * Este método controla a funcionalidade do voo do player
     */
    private void flight()
    {
        // Each Space press adds upward force with no ground check, so repeated presses keep the
        // winged form climbing.
        if (Input.GetKeyDown(KeyCode.Space)){
            GetComponent<Rigidbody2D>().AddForce(Vector2.up * flightSpeed);
            animator.SetFloat("speed", 1);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Respawn")
        {
            die();
        }
        // Entering any trigger re-arms the jump, not only the ground. A "Respawn" trigger also
        // ends the run.
        isJumping = false;
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.CompareTag("Foe"))
        {
            Debug.Log("Bateu");
            die();
        }

        if (collision.gameObject.CompareTag("Finish"))
        {
            Interface.SetActive(true);
            WINPannel.SetActive(true);
            // Destroying the player leaves Camera.target null, and the camera checks for that.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Shows the end screen with the death panel and removes the player. Hitting a "Foe" also calls
    /// this.
    /// </summary>
    public void die(){
        Interface.SetActive(true);
        RIPPannel.SetActive(true);
        Destroy(gameObject);
    }

}
