/*
 * Drives a six-slot car picker. cam_pos, which navigate_cars keeps within 1–6 when it starts
 * there, chooses which of pos1–pos6 the camera turns toward and which paint number select_fun
 * stores. Each frame Update first eases the rotation, then handles a left click by raycasting from
 * the UICamera, then rewrites the Lock, select_s and unlock_num sprites. Clicking next or prev
 * moves cam_pos through navigate_cars, and clicking select writes the choice to saves and loads
 * level selection.
 */
using UnityEngine;

public class Cam_script : MonoBehaviour {

	/// <summary>
	/// Current slot, 1 to 6; starting at 1 shows the first pose and paint 1.
	/// </summary>
	public int cam_pos=1;

	public Save_score saves;
	public Transform pos1;
	public Transform pos2;
	public Transform pos3;
	public Transform pos4;
	public Transform pos5;
	public Transform pos6;
	GameObject UI_target;
	public UISprite yourSprite;
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
		// Only the rotation follows the pose, not the position. Each frame closes 5% of the
		// remaining angle, so the easing depends on frame rate: a 90° gap becomes 85.5° after one
		// frame, and the approach slows as it nears the target.
		if (cam_pos==1){
			transform.rotation = Quaternion.Slerp (transform.rotation, pos1.transform.rotation,0.05f);
		}
		if (cam_pos==2){
			transform.rotation = Quaternion.Slerp (transform.rotation, pos2.transform.rotation,0.05f);
	}
		if (cam_pos==3){
			transform.rotation = Quaternion.Slerp (transform.rotation, pos3.transform.rotation,0.05f);
	}
		if (cam_pos==4){
			transform.rotation = Quaternion.Slerp (transform.rotation, pos4.transform.rotation,0.05f);
	}
		if (cam_pos==5){
			transform.rotation = Quaternion.Slerp (transform.rotation, pos5.transform.rotation,0.05f);
		}
		if (cam_pos==6){
			transform.rotation = Quaternion.Slerp (transform.rotation, pos6.transform.rotation,0.05f);
		}
		// The ray goes from the UI camera through the cursor, and a button is identified by the
		// name of whatever collider the ray hits first.
		Camera cam = GameObject.Find ("UICamera").camera;
		RaycastHit hit;
		Ray ray = cam.ScreenPointToRay (Input.mousePosition);
		
		
		
		// Each button block repeats the click test and the raycast; only the hit name decides
		// which action runs.
		if (Input.GetMouseButtonDown (0)) {
			
			if(Physics.Raycast (ray, out hit)) {
				if(hit.transform.name=="sound_btn"){
					
					saves.sound_fun ();
				}
			} 
		}

		if (Input.GetMouseButtonDown (0)) {
			if(Physics.Raycast (ray, out hit)) {
				if(hit.transform.name=="menu_btn")
				{
					Application.LoadLevel("menu");
				}
			}}

		if (Input.GetMouseButtonDown (0)) {
			if(Physics.Raycast (ray, out hit)) {
				if(hit.transform.name=="next_btn")
				{
					navigate_cars(1);
					
				}
			}}

		if (Input.GetMouseButtonDown (0)) {
			if(Physics.Raycast (ray, out hit)) {
				if(hit.transform.name=="prev_btn")
				{
					navigate_cars(-1);
				}
			}}

		if (Input.GetMouseButtonDown (0)) {
			if(Physics.Raycast (ray, out hit)) {
				if(hit.transform.name=="select_btn")
				{
					select_fun();
				}
			}}
		// All three sprites are reset to the locked look every frame, then the cam_pos branches
		// below override Lock and select_s. For cam_pos 1–6 every branch sets the same two names,
		// so Lock ends as "NONE" and unlock_num stays "NONE".
		UI_target = GameObject.Find ("Lock");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "lock";
		UI_target = GameObject.Find ("select_s");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "NONE";
		UI_target = GameObject.Find ("unlock_num");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "NONE";
		if (cam_pos ==1){
		UI_target = GameObject.Find ("Lock");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "NONE";
		UI_target = GameObject.Find ("select_s");
		yourSprite = UI_target.GetComponent<UISprite>();
		yourSprite.spriteName = "selectlvlt_btn";
		}
		if (cam_pos ==2){
			UI_target = GameObject.Find ("Lock");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
			UI_target = GameObject.Find ("select_s");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "selectlvlt_btn";
		}
		if (cam_pos ==3){
			UI_target = GameObject.Find ("Lock");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
			UI_target = GameObject.Find ("select_s");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "selectlvlt_btn";
		}
		
		if (cam_pos ==4){
			UI_target = GameObject.Find ("Lock");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
			UI_target = GameObject.Find ("select_s");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "selectlvlt_btn";
		}
		
		if (cam_pos ==5){
			UI_target = GameObject.Find ("Lock");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
			UI_target = GameObject.Find ("select_s");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "selectlvlt_btn";
		}
		
		if (cam_pos ==6){
			UI_target = GameObject.Find ("Lock");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "NONE";
			UI_target = GameObject.Find ("select_s");
			yourSprite = UI_target.GetComponent<UISprite>();
			yourSprite.spriteName = "selectlvlt_btn";
		}
	}
	
	/// <summary>
	/// The click handlers only pass +1 or −1, so testing 7 and 0 is enough to wrap: 6 + 1 becomes 1
	/// and 1 − 1 becomes 6.
	/// </summary>
	void navigate_cars(int num){
		cam_pos+=num;
		if (cam_pos ==7){
			cam_pos=1;
		}
		if (cam_pos ==0){
			cam_pos=6;
		}
		
	}
	
	/// <summary>
	/// Stores the slot number as the paint index, so paints match pos1–pos6 one to one, then loads
	/// level selection. A cam_pos outside 1–6 does nothing.
	/// </summary>
	void select_fun(){
		if (cam_pos ==1){
			saves.Selected_CarPaint=1;
		Application.LoadLevel("level_selection");
		}
		if (cam_pos ==2){
			saves.Selected_CarPaint=2;
			Application.LoadLevel("level_selection");
		}
		if (cam_pos ==3){
			saves.Selected_CarPaint=3;
			Application.LoadLevel("level_selection");
		}
		if (cam_pos ==4){
			saves.Selected_CarPaint=4;
			Application.LoadLevel("level_selection");
		}
		if (cam_pos ==5){
			saves.Selected_CarPaint=5;
			Application.LoadLevel("level_selection");
		}
		if (cam_pos ==6){
			saves.Selected_CarPaint=6;
			Application.LoadLevel("level_selection");
		}
		
	}
}
