/*
 * Forwards damage by sending OnApplyDamage with the info to the components on this object, with no
 * error when none handles it.
 */
using System;
using UnityEngine;

namespace LM
{
    public class Life : MonoBehaviour
    {
        [Serializable]
        public class ApplyDamageInfo
        {
            public float amount;
            public Vector3 origin;
            public Vector3 direction;
        }

        public void ApplyDamage(ApplyDamageInfo info) =>
            SendMessage("OnApplyDamage", info, SendMessageOptions.DontRequireReceiver);
    }
}
