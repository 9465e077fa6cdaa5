using UnityEngine;

namespace UnitySampleAssets.Vehicles.Car
{
    /// <summary>
    /// Brake particles on the active car's two front wheel hubs.
    /// </summary>
    public class ParticleManagement : MonoBehaviour
    {
        public GameObject brakeParticle;
        public GameObject NormParticle;

        public GameObject[] brakePos;
		private ParticleEmitter[] PC;
		private ParticleEmitter[] NormPC;
		CarUserControl car;
		public GameManager GM;
		bool once=true;
	// Use this for initialization



		void Start () {
		
			// Runs at Start, so GM's active car and its child named "Car" must already exist.
			car = GM.GetActiveCar().transform.FindChild("Car").GetComponent<CarUserControl>();

			PC = new ParticleEmitter[4];
			NormPC = new ParticleEmitter[2];
			brakePos[0] = car.transform.FindChild("WheelHubFrontRight").gameObject;
			brakePos[1] = car.transform.FindChild("WheelHubFrontLeft").gameObject;

			for (int i = 0; i < 2; i++) {
				GameObject tmp = Instantiate(brakeParticle,brakePos[i].transform.position,Quaternion.identity) as GameObject;
				tmp.name = "WheelParticle";
				// Parented to the hub's parent so they move with the car; emission starts off.
				tmp.transform.parent = brakePos[i].transform.parent;
				PC[i]=tmp.GetComponent<ParticleEmitter>();
				PC[i].emit = false;

			}
		}

		void Update () {

		}

		/// <summary>
		/// Speed is taken as a magnitude, so reversing counts; the threshold is 20 with LeftRight,
		/// else 10.
		/// </summary>
		public void BrakeParticles(bool LeftRight = false)
		{
			float CS = car.CurrentSpeed();
			if(CS<0)
				CS=-CS;
			if(LeftRight)
			{
				if(CS<20)
					return;
			}
			else
			if(CS<10)
					return;

			for(int i=0;i<2;i++)
			{
				PC[i].emit=true;
			}
			// Emission stops 3 seconds after the latest brake.
			CancelInvoke("DisableParticle");
			Invoke("DisableParticle",3f);
		}

		void DisableParticle()
		{
			for (int i = 0; i < 2; i++) {
				PC[i].emit=false;
				
			}
		}
    }
}
