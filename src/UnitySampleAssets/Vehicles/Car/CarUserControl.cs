using UnityEngine;

namespace UnitySampleAssets.Vehicles.Car
{
    public class CarUserControl : MonoBehaviour
    {
        /// <summary>
        /// The speed the car's physics gives it, negative in reverse.
        /// </summary>
        public float Speed;

        /// <summary>
        /// Includes the nitro boost held while the nitro button is pressed.
        /// </summary>
        public float CurrentSpeed()
        {
            return Speed + Nitro.Nitrous;
        }
    }
}
