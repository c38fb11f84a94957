/*
 * Logs when a collider enters or leaves this object's trigger; entry sets a flag that the next
 * Update logs and clears, and exit logs at once.
 */
using UnityEngine;

public class Trigger : MonoBehaviour
{
     private bool IsTrigger;

     private void Start()
     {
         IsTrigger = false;
     }

     private void OnTriggerEnter(Collider other)
     {
         IsTrigger = true;
     }

     private void TriggerLogic()
     {
         if (IsTrigger)
         {
             Debug.Log("进入");
             IsTrigger = false;
         }
     }

     private void OnTriggerExit(Collider other)
     {
         // Clearing here means an entry followed by an exit before the next Update is never
         // logged.
         IsTrigger = false;
         Debug.Log("出来");
     }

     private void Update()
     {
         TriggerLogic();
     }
}
