using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/*Essa classe controla as evoluções do player e indica se o objeto que está fazendo colisão 
 * consegur realizar o dano.
 */ 

public class EvoControler : MonoBehaviour
{
    //Esse clock é o mais importante e será utilizado em várias outras classes para sincronizar as informações do player
    public float clock = 1;
    //A variavel Evolution modifica as funcionalidade do jogador a medida que vamos evoluindo
    public int evolution;
    //A variavel EvelutionTimer indica o tempo de troca da personificação especifica do personagem
    [SerializeField]
    public float evolutionTimer;
    void Start()
    {
        //Inicia a cronometragem do jogador
        StartCoroutine("evolve");
    }


    //Função de evolução do player, ele potencializa suas habilidades a cada ciclo de X segundos
    // indicado na Unity em Evolution Timer
    IEnumerator evolve()
    {
        //Aumenta o clock do player em X segundos
        while(true)
        {
            clock += 1;
            //Checando o clock do player para realizar a troca
            if(clock == evolutionTimer + 1)
            {
                //Checando o ciclo para evoluir para a casta de guerreiro e 
                // voltar a ser larva, no 3º evolução o player poderá utilizar o ataque espacial de delay
                if (evolution == 3)
                {
                    // Forms cycle 1, 2, 3, 1. An evolution of 0 becomes 1 at the first change.
                    evolution = 1;
                } else {
                    evolution += 1;
                }
                clock = 1;
            }
            
            yield return new WaitForSeconds(1);
        }
    }
}
