// Stand-in for the Standard Assets FirstPersonController (not the real package): runs forward and steers sideways by Horizontal.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public float runSpeed = 8f;
        public float strafeSpeed = 5f;
        public float Horizontal; // -1 (left) .. 1 (right)

        public float M_AudioSourceVolume
        {
            set { GetComponent<AudioSource>().volume = value; }
        }

        void Update()
        {
            float side = Mathf.Clamp(Horizontal, -1, 1) * strafeSpeed;
            transform.position = transform.position + (transform.forward * runSpeed + transform.right * side) * Time.deltaTime;
        }
    }
}
