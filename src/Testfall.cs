/*
 * On each enable, picks one of four preset pairs of stone position and sideways force. It then
 * checks the GameManager's PowerUpManager speed against three bands that end at 2.3, 2.5 and 3.8.
 */
using UnityEngine;

public class Testfall : MonoBehaviour {
	

	private int Range;
	private float stonePos;
	private float ForceInX;
	private GameObject test;
	
	public GameObject fallingStone;
	public GameObject RoolinfObs;
	/// <summary>
	/// Cleared on the first frame that test is non-null, so the check in Update passes at most once
	/// per instance.
	/// </summary>
	private bool obsComeTest=true;
	
	void OnEnable(){
		
		var flag=true;
		// The integer Range excludes 5, so the value is 1 to 4 and exactly one branch runs. For
		// example, 3 gives 125 and 10.
		Range =Random.Range(1,5);
		if(Range==1){
			stonePos=100f;
			ForceInX=15;					
		}
		else if(Range==2){
			stonePos=110f;
			ForceInX=12;
						
		}	
		else if(Range==3){
			stonePos=125f;
			ForceInX=10;
		}
		else if(Range==4){
			stonePos=130f;
			ForceInX=6;
		}

	if(GameObject.Find("GameManager").GetComponent<PowerUpManager>().speedtest<=2.3f){
			if(flag==true){
				flag=false;
			}
		}
	else if(GameObject.Find("GameManager").GetComponent<PowerUpManager>().speedtest>2.3f && GameObject.Find("GameManager").GetComponent<PowerUpManager>().speedtest<=2.5f){
			if(flag==true){
				flag=false;
			}
		}
		else if(GameObject.Find("GameManager").GetComponent<PowerUpManager>().speedtest>2.5f && GameObject.Find("GameManager").GetComponent<PowerUpManager>().speedtest<=3.8f){
			if(flag==true){
				flag=false;
			}
		}				
	}
	
	// Update is called once per frame
	void Update () {
		if(test!=null&&obsComeTest==true){
		obsComeTest=false;
			
		}
	}
}
