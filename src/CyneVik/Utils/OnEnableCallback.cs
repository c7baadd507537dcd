/*
 * Fires an assignable UnityEvent each time the component becomes enabled, and skips it when null.
 */
using UnityEngine;
using UnityEngine.Events;

namespace CyneVik.Utils
{
    public class OnEnableCallback : MonoBehaviour
    {
        public UnityEvent onEnable;
        void OnEnable(){
            if(onEnable != null){
                onEnable.Invoke();
            }
        }
    }
}
