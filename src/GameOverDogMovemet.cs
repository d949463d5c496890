/*
 * After the mission is complete, walks the dog back and forth between two points. From Start,
 * findTarget looks up the followPoint object every second. Once missionComplete is set, Update
 * unparents that object and starts a one-second coroutine, after which waitToMove lets
 * DogMoveAfterGameOver steer the dog each frame.
 */
using UnityEngine;
using System.Collections;

public class GameOverDogMovemet : MonoBehaviour {

    GameObject target;
    public Transform target1, target2;

    GameObject playerTarget;
    RaycastHit hit;

    float rotationSpeed = 3f;
    float moveSpeed = 2f;

    float targetNumber = 1f;
    public bool waitToMove;

    void Start()
    {
        InvokeRepeating("findTarget", 0, 1f);
    }

    void Update()
    {

        if (GuiController.missionComplete)
        {
            target.transform.parent = null;

            if (waitToMove)
            {
                DogMoveAfterGameOver();
            }

            StartCoroutine(waitToMoveDog());
        }
    }

    void findTarget()
    {
        target = GameObject.FindWithTag("followPoint");
    }
    void DogMoveAfterGameOver()
    {
        // targetNumber alternates between 1 and 2, walking the dog back and forth between target1
        // and target2.
        if (targetNumber == 1)
        {
            float distance = (target1.position - transform.position).magnitude;

            if (distance > 1)
            {
                GetComponent<Animation>().Play("walk");

                Vector3 look = target1.position - transform.position;

                // Turns toward target1 gradually at rotationSpeed and walks along its own forward
                // axis, so the dog curves in rather than moving straight to the point.
                transform.rotation = Quaternion.Slerp(transform.rotation,
                  Quaternion.LookRotation(look), rotationSpeed * Time.deltaTime);

                transform.position += transform.forward * moveSpeed * Time.deltaTime;
            }
            // Arrival means being within one unit; the goal then flips for the next frame.
            if (distance < 1)
            {
                targetNumber = 2;
            }

        }
        else if (targetNumber == 2)
        {

            float distance = (target2.position - transform.position).magnitude;

            if (distance > 1)
            {
                GetComponent<Animation>().Play("walk");
                
                Vector3 look = target2.position - transform.position;

                transform.rotation = Quaternion.Slerp(transform.rotation,
                  Quaternion.LookRotation(look), rotationSpeed * Time.deltaTime);



                transform.position += transform.forward * moveSpeed * Time.deltaTime;
            }

            if (distance < 1)
            {
                targetNumber = 1;
            }

        }



    }


    IEnumerator waitToMoveDog()
    {
        // Delays the dog's movement by one second after missionComplete is first seen.
        yield return new WaitForSeconds(1f);
        waitToMove = true;
    }
}
