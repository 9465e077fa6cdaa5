/*
 * Spawns brake particle emitters on the active car's front wheel hubs, turns them on when braking
 * at speed, and switches them off three seconds after the last call. Start needs GM's active car
 * to have a "Car" child with CarUserControl and hubs named WheelHubFrontRight and
 * WheelHubFrontLeft.
 */
using UnityEngine;

namespace UnitySampleAssets.Vehicles.Car
{
    public class ParticleManagement : MonoBehaviour
    {
        public GameObject brakeParticle;
        public GameObject NormParticle;

        public GameObject[] brakePos;
		private ParticleEmitter[] BrakeEmitters;
		private ParticleEmitter[] NormEmitters;
		CarUserControl car;
		public GameManager GM;
		bool once=true;
	// Use this for initialization



		void Start () {
		
			car = GM.GetActiveCar().transform.FindChild("Car").GetComponent<CarUserControl>();

			BrakeEmitters = new ParticleEmitter[4];
			NormEmitters = new ParticleEmitter[2];
			// Overwrites the first two inspector slots, so brakePos needs at least two entries.
			brakePos[0] = car.transform.FindChild("WheelHubFrontRight").gameObject;
			brakePos[1] = car.transform.FindChild("WheelHubFrontLeft").gameObject;

			for (int i = 0; i < 2; i++) {
				GameObject particle = Instantiate(brakeParticle,brakePos[i].transform.position,Quaternion.identity) as GameObject;
				particle.name = "WheelParticle";
				particle.transform.parent = brakePos[i].transform.parent;
				BrakeEmitters[i]=particle.GetComponent<ParticleEmitter>();
				BrakeEmitters[i].emit = false;

			}
		}

		void Update () {

		}

		public void BrakeParticles(bool LeftRight = false)
		{
			float speed = car.CurrentSpeed();
			if(speed<0)
				speed=-speed;
			// Side braking needs an absolute speed of 20 or more, otherwise 10; for example, a
			// speed of -15 passes only when LeftRight is false.
			if(LeftRight)
			{
				if(speed<20)
					return;
			}
			else
			if(speed<10)
					return;

			for(int i=0;i<2;i++)
			{
				BrakeEmitters[i].emit=true;
			}
			// Emission stops 3 seconds after the latest brake.
			CancelInvoke("DisableParticle");
			Invoke("DisableParticle",3f);
		}

		void DisableParticle()
		{
			for (int i = 0; i < 2; i++) {
				BrakeEmitters[i].emit=false;
				
			}
		}
    }
}
