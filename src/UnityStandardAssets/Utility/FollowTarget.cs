/*
 * Keeps this object at a fixed world offset from target after each frame's movement; StopCamera
 * clears target so it stays put.
 */
using UnityEngine;


namespace UnityStandardAssets.Utility
{
    public class FollowTarget : MonoBehaviour
    {
        public Transform target;
        public Vector3 offset = new Vector3(0f, 7.5f, 0f);

        private void LateUpdate()
        {
            if (target != null)
            {
                transform.position = target.position + offset;
            }
        }
        public void StopCamera()
        {
            target = null;
        }
    }
}
