/*
 * Spawns the named AI opponent from a prefab and copies the tuning of the matching AIProperties
 * entry into its AIController, including the global time scale. The spawn x is shifted two units
 * to one side or the other of the prefab's own x by the parity of the serve count.
 */
using System;
using UnityEngine;

public class AIManager : MonoBehaviour {
	
	public GameObject aiPrefab;
	public GameObject ai;
	public Vector3 aiPositionGameManager;
	
	public AIProperties[] AI;
	
	public static AIManager instance;
	
	// Use this for initialization
	void Awake () {
		// Cached before any spawn; generateAI changes only x, so y and z stay the prefab's.
		aiPositionGameManager = aiPrefab.transform.position;
		instance = this;
	}
	
	public void generateAI(string ainame){
		
		aiPositionGameManager.x = BallGenerator.serveCount % 2 != 0 ? aiPrefab.transform.position.x - 2 : aiPrefab.transform.position.x + 2;	
		
		// Every entry whose name matches spawns an opponent: with duplicate names, ai holds the
		// last one, and no match spawns nothing. Arrays are assigned by reference, so the
		// controller shares them with the inspector entry.
		for(int i = 0; i < AI.Length; i++){
			if(ainame.Equals(AI[i].AIname)){
				ai = Instantiate(aiPrefab,aiPositionGameManager,Quaternion.identity) as GameObject;
				AIController aicontroller = ai.GetComponent<AIController>();
				aicontroller.AIName = AI[i].AIname;
				aicontroller.shotSelctionProbability = AI[i].shotSelectionProbability;
				aicontroller.distanceCutOff = AI[i].servedistanceReached;
				aicontroller.speedCutOff = AI[i].maxReachedSpeed;
				aicontroller.resetSpeed = AI[i].resetSpeedtoInitialPos;
				aicontroller.staminaReducingFact = AI[i].staminaReducingFactor;
				aicontroller.shotVariationProbability = AI[i].shotVariationProbability;
				aicontroller.zPositiontarget = AI[i].zPositionSelection;
				aicontroller.throwAngle = AI[i].angleSelection;
				aicontroller.rotationAngleServe = AI[i].throwAngleServe;
				aicontroller.AIphoto = AI[i].AIpic;
				aicontroller.AIStamina = AI[i].stamina;
				aicontroller.InitialAIStamina = AI[i].stamina;
				// Time.timeScale is global, so the chosen opponent sets the pace of the whole
				// game.
				Time.timeScale = AI[i]._timeVlaue;
			}
		}
	}
	
	[Serializable]
	public class AIProperties{
		public string AIname;
		public float maxReachedSpeed;
		public float resetSpeedtoInitialPos;
		public float staminaReducingFactor;
		public float servedistanceReached;
		public float throwAngleServe;
		public float stamina;
		public float[] shotSelectionProbability;
		public float[] shotVariationProbability;
		public float[] angleSelection;
		public float[] zPositionSelection;
		public Texture AIpic;
		public float _timeVlaue;
	}
}
