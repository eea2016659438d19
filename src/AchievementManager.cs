/*
 * Unity component whose Start and Update callbacks contain no code.
 */
using UnityEngine;

public class AchievementManager : GameMaster
{
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
}
