/*
 * Drives an on-screen gear-shift lever and writes the chosen gear into player.marcha. The pointer
 * handlers only record the hold state and the latest pointer position in mx and my, and Update
 * does the rest. While the lever is held, it follows the pointer only inside H-shaped channels: a
 * neutral corridor around mid_Y and vertical columns at each gear x. A gear engages when the lever
 * is pushed past a column end. When released, the lever glides back to neutral or, on Windows,
 * toward the current gear's slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Stick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
	CarController player;
	RectTransform rectPos;
	bool pressed;
	float mx, my;
	
	/// <summary>
	/// Local layout of the gate: the corridor x limits, the column y limits, each column's x, and
	/// MarchaEspaco as the tolerance either side. With the defaults the corridor spans y -15 to -3
	/// and x -109 to 107.
	/// </summary>
	public float 	min_X_PontoMorto = -103f,  
					max_X_PontoMorto = 101f, 
					max_Y = 62f, 
					mid_Y = -9f,
					min_Y = -72f,
					X_MarchaRe = -103f,
					X_Marcha1_e_2 = -35f,
					X_Marcha3_e_4 = 36f,
					X_Marcha5 = 101f,
					MarchaEspaco = 6f;
	
	/// <summary>
	/// Glide speed in units per second, because it is multiplied by Time.deltaTime; at 100 and 0.02
	/// s per frame the lever moves 2 units.
	/// </summary>
	public int autoMoveVel = 100;

	void Start()
	{
		rectPos = GetComponent<RectTransform>();
		// Requires a GameObject tagged Player that carries a CarController, whose marcha Update
		// reads and writes.
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<CarController>();
	}
	
	void Update ()
	{
		// In the corridor a held lever takes its x from the pointer and forces marcha to 0, and is
		// then clamped to the ends. The test reaches MarchaEspaco past the ends so that a clamped
		// lever still follows the pointer.
		if (rectPos.localPosition.y >= mid_Y - MarchaEspaco)
			if (rectPos.localPosition.y <= mid_Y + MarchaEspaco) 
				if (pressed) 
				{
					if (rectPos.localPosition.x >= min_X_PontoMorto - MarchaEspaco) 
						if (rectPos.localPosition.x <= max_X_PontoMorto + MarchaEspaco) 
						{
							rectPos.position = new Vector3 (mx,  rectPos.position.y, 0);
							player.marcha = 0;
						}
						
					if (rectPos.localPosition.x < min_X_PontoMorto)
						rectPos.localPosition = new Vector3(min_X_PontoMorto, rectPos.localPosition.y, 0);
					
					if (rectPos.localPosition.x > max_X_PontoMorto)
						rectPos.localPosition = new Vector3(max_X_PontoMorto, rectPos.localPosition.y, 0);
				} 
				
		// The reverse column uses a fixed tolerance of 4 and reaches only upward, with mid_Y as
		// its floor.
		if (rectPos.localPosition.x >= X_MarchaRe - 4)
			if (rectPos.localPosition.x <= X_MarchaRe + 4) 
				if (pressed) 
				{
					if (rectPos.localPosition.y >= mid_Y - 4)
						if (rectPos.localPosition.y <= max_Y) 
							rectPos.position = new Vector3 (rectPos.position.x,  my, 0);
						
					// Any held position at or below max_Y resets marcha to 0, so the gear is set
					// only while the lever is pushed beyond the top.
					if (rectPos.localPosition.y > max_Y)
					{
						rectPos.localPosition = new Vector3(rectPos.localPosition.x, max_Y, 0);

						// If player.getEmpreagemButton() is false or getVelV() is 0.5 or more, the
						// lever is clamped but marcha keeps its value.
						if (player.getEmpreagemButton() && player.getVelV() < 0.5f)
							player.marcha = -1;
					}
					else
						player.marcha = 0; 

					if (rectPos.localPosition.y < mid_Y)
						rectPos.localPosition = new Vector3(rectPos.localPosition.x, mid_Y, 0);
					
				} 
				
		// Column for gears 1 and 2. Past max_Y engages 1 and past min_Y engages 2, which overrides
		// the 0 set by the else.
		if (rectPos.localPosition.x >= X_Marcha1_e_2 - MarchaEspaco)
			if (rectPos.localPosition.x <= X_Marcha1_e_2 + MarchaEspaco) 
				if (pressed) 
				{
					if (rectPos.localPosition.y >= min_Y) 
						if (rectPos.localPosition.y <= max_Y) 
							rectPos.position = new Vector3 (rectPos.position.x,  my, 0);
						
					if (rectPos.localPosition.y > max_Y)
					{
						rectPos.localPosition = new Vector3(rectPos.localPosition.x, max_Y, 0);

						if (player.getEmpreagemButton() && player.getVelV() < 0.5f)
							player.marcha = 1;
					}
					else
						player.marcha = 0; 

					if (rectPos.localPosition.y < min_Y)
					{
						rectPos.localPosition = new Vector3(rectPos.localPosition.x, min_Y, 0);

						if (player.getEmpreagemButton() && player.getVelV() < 0.5f)
							player.marcha = 2;
					}
					
				} 
				
		// Same logic as the 1/2 column, with gear 3 at the top and gear 4 at the bottom.
		if (rectPos.localPosition.x >= X_Marcha3_e_4 - MarchaEspaco)
			if (rectPos.localPosition.x <= X_Marcha3_e_4 + MarchaEspaco) 
				if (pressed)
				{
					if (rectPos.localPosition.y >= min_Y) 
						if (rectPos.localPosition.y <= max_Y) 
							rectPos.position = new Vector3 (rectPos.position.x,  my, 0);
						
					if (rectPos.localPosition.y > max_Y)
					{
						rectPos.localPosition = new Vector3(rectPos.localPosition.x, max_Y, 0);

						if (player.getEmpreagemButton() && player.getVelV() < 0.5f)
							player.marcha = 3;
					}
					else
						player.marcha = 0; 

					if (rectPos.localPosition.y < min_Y)
					{
						rectPos.localPosition = new Vector3(rectPos.localPosition.x, min_Y, 0);

						if (player.getEmpreagemButton() && player.getVelV() < 0.5f)
							player.marcha = 4;
					}
				
				} 
				
		// The gear 5 column reaches only upward, with mid_Y as its floor.
		if (rectPos.localPosition.x >= X_Marcha5 - MarchaEspaco)
			if (rectPos.localPosition.x <= X_Marcha5 + MarchaEspaco) 
				if (pressed) 
				{
					if (rectPos.localPosition.y >= mid_Y) 
						if (rectPos.localPosition.y <= max_Y) 
							rectPos.position = new Vector3 (rectPos.position.x,  my, 0);
						
					if (rectPos.localPosition.y > max_Y)
					{
						rectPos.localPosition = new Vector3(rectPos.localPosition.x, max_Y, 0);

						if (player.getEmpreagemButton() && player.getVelV() < 0.5f)
							player.marcha = 5;
					}
					else
						player.marcha = 0; 

					if (rectPos.localPosition.y < mid_Y)
						rectPos.localPosition = new Vector3(rectPos.localPosition.x, mid_Y, 0);
				} 
				
		// A released lever in neutral glides back, but not during the first two seconds of play.
		if (!pressed)
			if(player.marcha == 0)
				if (Time.time > 2f)
				{
					if (rectPos.localPosition.y >= mid_Y - MarchaEspaco)
						if (rectPos.localPosition.y <= mid_Y + MarchaEspaco)
						{
							// Positions from min_X-3 up to X_Marcha3_e_4-3 move right, and
							// positions from X_Marcha3_e_4 up to max_X+6 move left. With the
							// defaults the lever rests between 33 and 36.
							if (rectPos.localPosition.x >= min_X_PontoMorto - MarchaEspaco/2)
								if (rectPos.localPosition.x <= X_Marcha3_e_4 - MarchaEspaco/2) 
									rectPos.position = new Vector3 (rectPos.position.x + Time.deltaTime * autoMoveVel,  rectPos.position.y, 0);
							
							if (rectPos.localPosition.x >= X_Marcha3_e_4)
								if (rectPos.localPosition.x <= max_X_PontoMorto + MarchaEspaco) 
									rectPos.position = new Vector3 (rectPos.position.x - Time.deltaTime * autoMoveVel,  rectPos.position.y, 0);
				
						}
					
					// Above mid_Y the lever moves down and below it moves up. The second test
					// reads the already-moved position.
					if (rectPos.localPosition.y >= mid_Y) 
						if (rectPos.localPosition.y <= max_Y + MarchaEspaco)
							rectPos.position = new Vector3 (rectPos.position.x,  rectPos.position.y - Time.deltaTime * autoMoveVel, 0); 
					
					if (rectPos.localPosition.y >= min_Y) 
						if (rectPos.localPosition.y <= mid_Y)
							rectPos.position = new Vector3 (rectPos.position.x,  rectPos.position.y + Time.deltaTime * autoMoveVel, 0); 
				}
					
		// On the Windows player or editor only, a released lever with a nonzero marcha moves along
		// the corridor to that gear's column, then up or down it.
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
		{
			if (!pressed){
				// Gear 1: slides left until x is below X_Marcha1_e_2, then climbs while within
				// that column or to its left, up to max_Y.
				if(player.marcha == 1)
				{
					if (rectPos.localPosition.y >= mid_Y - MarchaEspaco)
						if (rectPos.localPosition.y <= mid_Y + MarchaEspaco)
						{
							if (rectPos.localPosition.x >= X_Marcha1_e_2)
								if (rectPos.localPosition.x <= max_X_PontoMorto + MarchaEspaco) 
									rectPos.position = new Vector3 (rectPos.position.x - Time.deltaTime * autoMoveVel,  rectPos.position.y, 0);
						}
					
					if (rectPos.localPosition.x <= X_Marcha1_e_2 + MarchaEspaco) 
						if (rectPos.localPosition.y <= max_Y) 
							rectPos.position = new Vector3 (rectPos.position.x,  rectPos.position.y + Time.deltaTime * autoMoveVel, 0); 
				}
				else if(player.marcha == 2)
				{
					// Gear 2: approaches X_Marcha1_e_2 from either side, stopping 3 short from the
					// left. It then descends in the 1/2 or 3/4 column.
					if (rectPos.localPosition.y >= mid_Y - MarchaEspaco)
						if (rectPos.localPosition.y <= mid_Y + MarchaEspaco)
						{
							if (rectPos.localPosition.x >= min_X_PontoMorto)
								if (rectPos.localPosition.x <= X_Marcha1_e_2 - MarchaEspaco/2) 
									rectPos.position = new Vector3 (rectPos.position.x + Time.deltaTime * autoMoveVel,  rectPos.position.y, 0);
							
							if (rectPos.localPosition.x >= X_Marcha1_e_2)
								if (rectPos.localPosition.x <= max_X_PontoMorto + MarchaEspaco) 
									rectPos.position = new Vector3 (rectPos.position.x - Time.deltaTime * autoMoveVel,  rectPos.position.y, 0);
				
						}
					
					if (((rectPos.localPosition.x >= X_Marcha1_e_2 - MarchaEspaco) && (rectPos.localPosition.x <= X_Marcha1_e_2 + MarchaEspaco)) || ((rectPos.localPosition.x >= X_Marcha3_e_4 - MarchaEspaco) && (rectPos.localPosition.x <= X_Marcha3_e_4 + MarchaEspaco)))
						if (rectPos.localPosition.y >= min_Y) 
							rectPos.position = new Vector3 (rectPos.position.x,  rectPos.position.y - Time.deltaTime * autoMoveVel, 0); 				
				}	
				else if(player.marcha == 3)
				{
					// Gear 3: rises while at or below mid_Y, otherwise slides right to
					// X_Marcha3_e_4-3, then climbs inside the column.
					if (rectPos.localPosition.y <= mid_Y)
						rectPos.position = new Vector3 (rectPos.position.x,  rectPos.position.y + Time.deltaTime * autoMoveVel, 0); 
					else
						if (rectPos.localPosition.x <= X_Marcha3_e_4 - MarchaEspaco/2) 
							rectPos.position = new Vector3 (rectPos.position.x + Time.deltaTime * autoMoveVel,  rectPos.position.y, 0);
					
					if (rectPos.localPosition.x >= X_Marcha3_e_4 - MarchaEspaco) 
						if (rectPos.localPosition.x <= X_Marcha3_e_4 + MarchaEspaco) 
							if (rectPos.localPosition.y <= max_Y) 
								rectPos.position = new Vector3 (rectPos.position.x,  rectPos.position.y + Time.deltaTime * autoMoveVel, 0); 
				}
				else if(player.marcha == 4)
				{
					// Gear 4 works like gear 2 around X_Marcha3_e_4, and descends in the 3/4 or 5
					// column.
					if (rectPos.localPosition.y >= mid_Y - MarchaEspaco)
						if (rectPos.localPosition.y <= mid_Y + MarchaEspaco)
						{
							if (rectPos.localPosition.x >= min_X_PontoMorto)
								if (rectPos.localPosition.x <= X_Marcha3_e_4 - MarchaEspaco/2) 
									rectPos.position = new Vector3 (rectPos.position.x + Time.deltaTime * autoMoveVel,  rectPos.position.y, 0);
							
							if (rectPos.localPosition.x >= X_Marcha3_e_4)
								if (rectPos.localPosition.x <= max_X_PontoMorto + MarchaEspaco) 
									rectPos.position = new Vector3 (rectPos.position.x - Time.deltaTime * autoMoveVel,  rectPos.position.y, 0);
				
						}
					
					if (((rectPos.localPosition.x >= X_Marcha5 - MarchaEspaco) && (rectPos.localPosition.x <= X_Marcha5 + MarchaEspaco)) || ((rectPos.localPosition.x >= X_Marcha3_e_4 - MarchaEspaco) && (rectPos.localPosition.x <= X_Marcha3_e_4 + MarchaEspaco)))
						if (rectPos.localPosition.y >= min_Y) 
							rectPos.position = new Vector3 (rectPos.position.x,  rectPos.position.y - Time.deltaTime * autoMoveVel, 0); 				
				}	
				else if(player.marcha == 5)
				{			
					if (rectPos.localPosition.y <= mid_Y)
						rectPos.position = new Vector3 (rectPos.position.x,  rectPos.position.y + Time.deltaTime * autoMoveVel, 0); 
					else
						if (rectPos.localPosition.x <= X_Marcha5 - MarchaEspaco/2) 
							rectPos.position = new Vector3 (rectPos.position.x + Time.deltaTime * autoMoveVel,  rectPos.position.y, 0);
					
					if (rectPos.localPosition.x >= X_Marcha5 - MarchaEspaco) 
						if (rectPos.localPosition.x <= X_Marcha5 + MarchaEspaco) 
							if (rectPos.localPosition.y <= max_Y) 
								rectPos.position = new Vector3 (rectPos.position.x,  rectPos.position.y + Time.deltaTime * autoMoveVel, 0); 
				}
				else if(player.marcha == -1)
				{
					// Reverse: slides left along the corridor while x is at least X_MarchaRe, then
					// climbs once x is at or left of it.
					if (rectPos.localPosition.y >= mid_Y - MarchaEspaco)
						if (rectPos.localPosition.y <= mid_Y + MarchaEspaco)
						{
							if (rectPos.localPosition.x >= X_MarchaRe)
									rectPos.position = new Vector3 (rectPos.position.x - Time.deltaTime * autoMoveVel,  rectPos.position.y, 0);
						}
					
					if (rectPos.localPosition.x <= X_MarchaRe) 
						if (rectPos.localPosition.y <= max_Y) 
							rectPos.position = new Vector3 (rectPos.position.x,  rectPos.position.y + Time.deltaTime * autoMoveVel, 0); 
				}
			}
		}
	}
	
	/// <summary>
	/// The press position seeds mx and my, so the first Update already has a target.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
	{
		pressed = true;
		mx = eventData.position.x;
		my = eventData.position.y;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		// Clearing pressed hands the lever to the gliding code in Update.
		pressed = false;
		mx = eventData.position.x;
		my = eventData.position.y;
	}

	public void OnDrag(PointerEventData eventData) 
	{
		// Only updates the target; the next Update applies it within the current channel.
		mx = eventData.position.x;		
		my = eventData.position.y;
	}
}
