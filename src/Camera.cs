using UnityEngine;

/* Essa classe controla a câmera do jogo 
 * o objetivo dela é fazer com que a câmera siga o personagem para endo que ele não saia da tela*/
public class Camera : MonoBehaviour
{
    /*Target aponta par ao jogador, para podermos referenciar com o local atual nos ponto x,y,z
     * cada vez que o player se move a camera é atualizada com os dados do last update.
     */
    public Transform target;

    // Update is called once per frame
    private void LateUpdate()
    {
        if (target == null)
        {
            return;
        }

        // Only x follows the target; y and z stay fixed, so jumps and flight don't move the
        // camera.
        transform.position = new Vector3(target.position.x, transform.position.y, transform.position.z);
    }
}
