/*
 * Builds the obstacle layouts of a vertical scroller on demand. NGUISpawnTriggerController sets
 * TimeToSpawn, and the next Update draws a layout case from a range that widens with the score,
 * builds it under obstacles through SpawnRandom, may add a gem and may mark the high-score or
 * average-score height. Most layout methods place their prefabs relative to verticalOffset and ask
 * the gate and trigger spawners for objects at gateOffset; the rotator layouts first raise
 * gateOffset by their own height. SpawnBiggestRotator nests a second layout inside its wheel by
 * setting insideSpawn and verticalOffset around a nested SpawnRandom call. After each spawn,
 * Update restores verticalOffset and gateOffset, so the next layout starts from the same base.
 */
using System.Collections.Generic;
using UnityEngine;

public class NGUIPlatformSpawner : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so NGUISpawnTriggerController can reach TimeToSpawn through it before any
	/// Update runs.
	/// </summary>
	public static NGUIPlatformSpawner Instance;
	[SerializeField] private GameObject scrollingPlatform;
	[SerializeField] private GameObject bigScrollingPlatform;
	[SerializeField] private GameObject obstacles;
	[SerializeField] private GameObject springPlatform;
	[SerializeField] private GameObject singleSpringPlatform;
	[SerializeField] private GameObject multiSpringPlatform;
	[SerializeField] private GameObject rotatePoint;
	[SerializeField] private GameObject smallRotatePlatform;
	[SerializeField] private GameObject mediumRotatePlatform;
	[SerializeField] private GameObject bigRotatePlatform;
	[SerializeField] private GameObject biggestRotatePlatform;
	[SerializeField] private GameObject lineRotatePlatform;
	[SerializeField] private GameObject averageScoreLine;
	[SerializeField] private GameObject highScoreLine;
	/// <summary>
	/// Raised by a trigger marker and consumed by Update, which builds one layout and lowers the
	/// flag again, so one trigger yields one layout.
	/// </summary>
	public bool TimeToSpawn = false;
	/// <summary>
	/// Height passed to the gate and trigger spawners. Rotator layouts leave their raised value
	/// here so the score lines can use it, and Update restores 200 after every spawn.
	/// </summary>
	private float gateOffset;
	public int randomCase;
	/// <summary>
	/// Base y for the next layout. It is non-zero only for the first bonanza spawn, while
	/// SpawnBiggestRotator nests a layout, and while SpawnMultipleSprings stacks its rows.
	/// </summary>
	private float verticalOffset = 0f;
	/// <summary>
	/// True only while SpawnBiggestRotator builds its nested layout; cases 0 to 3 then put their
	/// gate 705 higher and skip their own trigger.
	/// </summary>
	bool insideSpawn = false;
	/// <summary>
	/// Point on the circle halfway between the first two platforms of a wheel, where that wheel's
	/// rotating gem is put.
	/// </summary>
	private Vector2 rotatorGemPoint;
	private GameObject gemRotatePoint;
	public bool isGemBonanza;
	/// <summary>
	/// Percent chance that GemTime returns true: 50 normally, 100 in gem bonanza.
	/// </summary>
	public int GemChance;
	/// <summary>
	/// Together with newHighScore, keeps each score line to at most one placement per run of this
	/// component.
	/// </summary>
	bool passedAverage;
	bool newHighScore;
	private Vector2 gemSpawnPoint;
	/// <summary>
	/// Integer mean score per flight; it stays 0 when no flight is saved, and then the average line
	/// would need a score of -1, so it never appears.
	/// </summary>
	int averageScore;
	public bool IsLeft()
	{
		// The float overload of Random.Range includes both ends, so a roll of exactly 0.5 also
		// returns true; the split is otherwise even.
		if(Random.Range(0.0f, 1.0f) > 0.5f) return(false);
		return(true);
	}
	void Awake()
	{
		Instance = this;
		insideSpawn = false;
		TimeToSpawn = false;
		// Read once here; Start uses it to push the first layout, its gate and its gem higher.
		isGemBonanza = Timer.IsGemBonanza;
		
	}
	void Start () {
		GemChance = 50;
		gateOffset = 200f;
		if (GameSave.FlightNum > 0) {
			// Integer division, e.g. a total of 50 over 4 flights gives 12.
			averageScore = GameSave.TotalScore / GameSave.FlightNum;
		}
		 
		// Height of the first gem Update adds; after that gem is placed it becomes (0, 500).
		gemSpawnPoint = new Vector2(0, 400);

		if (isGemBonanza) {
			GemChance = 100;
			// These raised values apply only to the first spawn, because Update resets
			// verticalOffset to 0 and gateOffset to 200 after each one.
			verticalOffset = 800f;
			gateOffset = 1000f;
			gemSpawnPoint = new Vector2(0, 1200);
		}
	}

	void Update ()
	{
		if(TimeToSpawn == true) {
			

			// Pick from 5 choices if score is lower than 4 pick only from the first 5 (easier)
			if(NGUIGameController.Instance.Score < 4) randomCase = Random.Range(0, 5);

			// Pick from 7 choices if the score is between 4 and 7, higher score pick randomly harder choices
			else if (NGUIGameController.Instance.Score >= 4 && NGUIGameController.Instance.Score <= 7) randomCase = Random.Range(0, 7);
			
			// Pick from 8 choices if the score is between 8 and 12, higher score pick randomly harder choices
			else if (NGUIGameController.Instance.Score > 7 && NGUIGameController.Instance.Score < 13) randomCase = Random.Range(0, 8);

			// Pick from 14 choices if the score is 13 or higher, increase difficulty
			else if (NGUIGameController.Instance.Score >= 13) randomCase = Random.Range(0, 14);

			// The integer ranges are prefixes of the case list, so a higher score adds harder
			// cases without removing the easy ones; at 13 or more any of 0 to 13 can come up.
			SpawnRandom(randomCase);

			// Cleared after the layout is built, so one trigger builds one obstacle.
			TimeToSpawn = false;
			// Undoes the bonanza start height, so later layouts start at the base.
			verticalOffset = 0f;

			
			// If it's time to spawn a scoring gem, add it to the chosen obstacle;
			if (GemTime() && randomCase != 3 &&  randomCase != 7 &&  randomCase != 8 && randomCase != 9 && randomCase != 12 && randomCase != 13) {
				
				// The excluded cases are the rotator layouts: 3, 7, 8 and 9 place their own gem on
				// the wheel, and 12 and 13 get none. This gem sits at y 400 the first time, or
				// 1200 in bonanza, and at 500 afterwards.
				GameObject currentGem = NGUIGemSpawner.Instance.spawnPointGem(gemSpawnPoint);
				GemController gemController = currentGem.GetComponent<GemController> ();
				// Integer Random.Range excludes 2, so the type is 0 or 1; rotator gems use type 2.
				gemController.type = Random.Range (0, 2);
				gemSpawnPoint = new Vector2 (0, 500);

			}

			// Fires on the spawn made while the score is one below the target, so the line marks
			// the layout just built. Because of the else, when both targets match on the same
			// spawn, only the high-score line is placed then.
			if(NGUIGameController.Instance.Score == GameSave.HighScore - 1 && !newHighScore) {
				SpawnHighScoreLine();
				newHighScore = true;
			}
			else if(NGUIGameController.Instance.Score == averageScore - 1 && !passedAverage) {
				SpawnAverageLine();
				passedAverage = true;
			}
			// Restored only after the score lines, which read the height the layout left in
			// gateOffset.
			gateOffset = 200f;
		}
	}

	/// <summary>
	/// Converts polar to local coordinates, with the angle in degrees counterclockwise from +x. For
	/// example, center (0,240), distance 240 and angle 90 give about (0,480).
	/// </summary>
	private Vector2 CalcCoordinates(Vector2 centerpoint, float distance, float angle)
	{
		Vector2 calccVec;
		calccVec.y = centerpoint.y + distance * Mathf.Sin(angle * Mathf.PI/180);
		calccVec.x = centerpoint.x + distance * Mathf.Cos(angle * Mathf.PI/180);
		
		return calccVec;
	}

	/// <summary>
	/// Places five scrolling platforms in a row running away from the center; a left row is
	/// mirrored in x and marked leftOrRight 0.
	/// </summary>
	private void SpawnScrolling()
	{
		int spawnnum = 5;
		float spawnpoint = -100f;
		float disperse = 706f;


		// Left row x values are -100, -806, -1512, -2218 and -2924; a right row uses the same
		// values with a positive sign.
		bool isLeft = IsLeft();
		if(!isLeft) spawnpoint *= -1;
		for (int i = 0; i < spawnnum; i++) 
		{
			GameObject current = obstacles.AddChild(scrollingPlatform);
			current.transform.localPosition = new Vector2(spawnpoint, verticalOffset);
			

			SCPlatformController platformController = current.GetComponent<SCPlatformController>();
			if (isLeft) 
			{
				Vector2 scale = current.transform.localScale;
				scale.x *= -1;
				current.transform.localScale = scale;
			}
			if (!isLeft) 
			{
				platformController.leftOrRight = 1;
				spawnpoint += disperse;
			}
			else if (isLeft) 
			{
				platformController.leftOrRight = 0;
				spawnpoint -= disperse;
			}
		}

		// Nested inside SpawnBiggestRotator, the gate goes 705 higher (905 with the default 200),
		// and no trigger is made here because the outer wheel makes it.
		if (insideSpawn) {
			NGUIGateSpawner.Instance.spawnPointGate (gateOffset + 705);

		}

		if (!insideSpawn) {
			NGUISpawnTriggerSpawner.Instance.spawnTriggerPoint (gateOffset);
			NGUIGateSpawner.Instance.spawnPointGate (gateOffset);
		}


	}

	/// <summary>
	/// Same row as SpawnScrolling, but every other platform is raised by topoffset.
	/// </summary>
	private void SpawnScrollingUpAndDown()
	{
		int spawnnum = 5;
		int secondSpawn = 0;
		float spawnpoint = 200f;
		float topoffset = 100f;
		float disperse = 706f;
		bool isLeft = IsLeft();
		// The start value is the negation of SpawnScrolling's, because each platform is positioned
		// again below, after spawnpoint has already moved one step. Left: 200 - 706 gives x -506,
		// then -1212, -1918, -2624 and -3330.
		if(!isLeft) spawnpoint *= -1;
		for (int i = 0; i < spawnnum; i++) 
		{
			GameObject current = obstacles.AddChild(scrollingPlatform);
			// Temporary; it is overwritten at the end of the same iteration.
			current.transform.localPosition = new Vector2(spawnpoint, verticalOffset);
			SCPlatformController platformController = current.GetComponent<SCPlatformController>();
			if (isLeft) 
			{
				Vector2 scale = current.transform.localScale;
				scale.x *= -1;
				current.transform.localScale = scale;
			}
			if (!isLeft) 
			{
				platformController.leftOrRight = 1;
				spawnpoint += disperse;
			}
			else if (isLeft) 
			{
				platformController.leftOrRight = 0;
				spawnpoint -= disperse;
			}


			// Platforms 0, 2 and 4 sit 100 higher, while 1 and 3 stay at the base.
			if (secondSpawn == 0) 
			{
				current.transform.localPosition = new Vector2(spawnpoint, verticalOffset + topoffset);
				secondSpawn = 1;
			}
			else if (secondSpawn == 1) 
			{
				current.transform.localPosition = new Vector2(spawnpoint, verticalOffset);
				secondSpawn = 0;
			}
		}
		// Unconditional, since this case can never be the nested one, which is drawn only from
		// cases 0 to 3.
		NGUISpawnTriggerSpawner.Instance.spawnTriggerPoint(gateOffset);
		NGUIGateSpawner.Instance.spawnPointGate(gateOffset);
	}

	/// <summary>
	/// Same as SpawnScrolling, with the big prefab and a step of 771: -100, -871, -1642 and so on.
	/// </summary>
	private void SpawnBigScrolling()
	{
		int spawnnum = 5;
		float spawnpoint = -100f;
		float disperse = 771;

		bool isLeft = IsLeft();
		if(!isLeft) spawnpoint *= -1;
		for (int i = 0; i < spawnnum; i++) 
		{
			GameObject current = obstacles.AddChild(bigScrollingPlatform);
			current.transform.localPosition = new Vector2(spawnpoint, verticalOffset);
			SCPlatformController platformController = current.GetComponent<SCPlatformController>();
			if (isLeft) 
			{
				Vector2 scale = current.transform.localScale;
				scale.x *= -1;
				current.transform.localScale = scale;
			}
			if (!isLeft) 
			{
				platformController.leftOrRight = 1;
				spawnpoint += disperse;
			}
			else if (isLeft) 
			{
				platformController.leftOrRight = 0;
				spawnpoint -= disperse;
			}
		}
		if (insideSpawn) {
			NGUIGateSpawner.Instance.spawnPointGate (gateOffset + 705);	
		}

		if (!insideSpawn) {
			NGUISpawnTriggerSpawner.Instance.spawnTriggerPoint (gateOffset);
			NGUIGateSpawner.Instance.spawnPointGate (gateOffset);
		}
	}

	/// <summary>
	/// Same as SpawnScrollingUpAndDown with the big prefab; the left x values start at 200 - 771 =
	/// -571.
	/// </summary>
	private void SpawnBigScrollingUpAndDown()
	{
		int spawnnum = 5;
		int secondSpawn = 0;
		float spawnpoint = 200f;
		float topoffset = 100f;
		float disperse = 771;
		bool isLeft = IsLeft();
		if(!isLeft) spawnpoint *= -1;
		for (int i = 0; i < spawnnum; i++) 
		{
			GameObject current = obstacles.AddChild(bigScrollingPlatform);
			current.transform.localPosition = new Vector2(spawnpoint, verticalOffset);
			SCPlatformController platformController = current.GetComponent<SCPlatformController>();

			if (isLeft) 
			{
				Vector2 scale = current.transform.localScale;
				scale.x *= -1;
				current.transform.localScale = scale;
			}
			if (!isLeft) 
			{
				platformController.leftOrRight = 1;
				spawnpoint += disperse;
			}
			else if (isLeft) 
			{
				platformController.leftOrRight = 0;
				spawnpoint -= disperse;
			}

			if (secondSpawn == 0) 
			{
				current.transform.localPosition = new Vector2(spawnpoint, verticalOffset + topoffset);
				secondSpawn = 1;
			}
			else if (secondSpawn == 1) 
			{
				current.transform.localPosition = new Vector2(spawnpoint, verticalOffset);
				secondSpawn = 0;
			}
		}
		NGUISpawnTriggerSpawner.Instance.spawnTriggerPoint(gateOffset);
		NGUIGateSpawner.Instance.spawnPointGate(gateOffset);
	}

	/// <summary>
	/// Builds two springs facing each other 1291 apart: the first at x 0, the second at +1291 when
	/// isLeft is true and at -1291 otherwise.
	/// </summary>
	private void SpawnSprings()
	{
		float spawnpoint = 0f;
		float disperse = 1291f;
		bool isLeft = IsLeft();
		// Has no effect on 0; the side only decides where the second spring goes and which one is
		// flipped.
		if(!isLeft) spawnpoint *= -1;
		GameObject current = obstacles.AddChild(springPlatform);
		current.transform.localPosition = new Vector2(spawnpoint, verticalOffset);
		if (!isLeft) 
		{
			Vector2 scale = current.transform.localScale;
			scale.x *= -1;
			current.transform.localScale = scale;
		}

		SpringPlatformController platformController = current.GetComponent<SpringPlatformController>();
		if(!isLeft) 
		{
			platformController.isLeft = false;	
			spawnpoint -= disperse;
			platformController.leftObstacle = false;
		}
		else if(isLeft) 
		{	
			platformController.isLeft = true;
			spawnpoint += disperse;
			platformController.leftObstacle = true;
		}

		GameObject secondspring = obstacles.AddChild(springPlatform);
		secondspring.transform.localPosition = new Vector2(spawnpoint, verticalOffset);
		// Copying the first spring's scale and negating x makes the two springs always mirror each
		// other.
		Vector2 newscale = current.transform.localScale;
		newscale.x *= -1;
		secondspring.transform.localScale = newscale;
		SpringPlatformController secondPlatformController = secondspring.GetComponent<SpringPlatformController>();
		// Both springs share isLeft, while their leftObstacle values are always opposite.
		secondPlatformController.isLeft = platformController.isLeft;
		if(!platformController.leftObstacle) secondPlatformController.leftObstacle = true;
		else if(platformController.leftObstacle) secondPlatformController.leftObstacle = false;

		if (insideSpawn) {
			NGUIGateSpawner.Instance.spawnPointGate (gateOffset + 705);	
		}

		if (!insideSpawn) {
			NGUISpawnTriggerSpawner.Instance.spawnTriggerPoint (gateOffset);
			NGUIGateSpawner.Instance.spawnPointGate (gateOffset);
		}

	}

	/// <summary>
	/// Same as SpawnSprings, with a 1297 gap and the second spring 100 higher.
	/// </summary>
	private void SpawnSpringsUpAndDown()
	{
		float spawnpoint = 0f;
		float disperse = 1297f;
		bool isLeft = IsLeft();
		if(!isLeft) spawnpoint *= -1;
		GameObject current = obstacles.AddChild(springPlatform);
		current.transform.localPosition = new Vector2(spawnpoint, verticalOffset);
		if (!isLeft) 
		{
			Vector2 scale = current.transform.localScale;
			scale.x *= -1;
			current.transform.localScale = scale;
		}

		SpringPlatformController platformController = current.GetComponent<SpringPlatformController>();
		if(!isLeft) 
		{
			platformController.isLeft = false;	
			spawnpoint -= disperse;
			platformController.leftObstacle = false;
		}
		else if(isLeft) 
		{	
			platformController.isLeft = true;
			spawnpoint += disperse;
			platformController.leftObstacle = true;
		}

		GameObject secondspring = obstacles.AddChild(springPlatform);
		secondspring.transform.localPosition = new Vector2(spawnpoint, verticalOffset + 100);
		Vector2 newscale = current.transform.localScale;
		newscale.x *= -1;
		secondspring.transform.localScale = newscale;
		SpringPlatformController secondPlatformController = secondspring.GetComponent<SpringPlatformController>();
		secondPlatformController.isLeft = platformController.isLeft;
		if(!platformController.leftObstacle) secondPlatformController.leftObstacle = true;
		else if(platformController.leftObstacle) secondPlatformController.leftObstacle = false;
		NGUISpawnTriggerSpawner.Instance.spawnTriggerPoint(gateOffset);
		NGUIGateSpawner.Instance.spawnPointGate(gateOffset);

	}

	/// <summary>
	/// Places one spring at x -810 on the left or 810 on the right, mirrored on the right. Its y is
	/// fixed at 100 and does not follow verticalOffset.
	/// </summary>
	private void SpawnSingleSpring()
	{
		float spawnpoint = -810f;
		bool isLeft = IsLeft();
		if(!isLeft) spawnpoint *= -1;
		GameObject current = obstacles.AddChild(singleSpringPlatform);
		current.transform.localPosition = new Vector2(spawnpoint, 100);
		if (!isLeft) 
		{
			Vector2 scale = current.transform.localScale;
			scale.x *= -1;
			current.transform.localScale = scale;
		}
		
		SingleSpringController platformController = current.GetComponent<SingleSpringController>();
		if(!isLeft) 
		{
			platformController.leftOrRight = 1;
		}
		else if(isLeft) 
		{
			platformController.leftOrRight = 0;
		}
		NGUIGateSpawner.Instance.spawnPointGate(gateOffset);
		NGUISpawnTriggerSpawner.Instance.spawnTriggerPoint(gateOffset);
	}

	/// <summary>
	/// Stacks three mirrored spring pairs 120 apart, each pair 1491 wide, and raises the gate by
	/// 200 or 300.
	/// </summary>
	private void SpawnMultipleSprings()
	{
		float spawnpoint = 0f;
		float disperse = 1491f;
		bool isLeft = IsLeft();
		isLeft = true;
		if(!isLeft) 
			spawnpoint *= -1;

		// The integer range gives 2 or 3; the gate rises by 100 times this value.
		int springOffset = Random.Range(2, 4);
		for (int i = 0; i < 3; i++)
		{
			GameObject current = obstacles.AddChild(multiSpringPlatform);
			current.transform.localPosition = new Vector2(spawnpoint, verticalOffset);
			if (!isLeft) 
			{
				Vector2 scale = current.transform.localScale;
				scale.x *= -1;
				current.transform.localScale = scale;
			}
			
			MultiSpringController platformController = current.GetComponent<MultiSpringController>();
			if(!isLeft) 
			{
				platformController.isLeft = false;
				spawnpoint -= disperse;
				platformController.leftObstacle = false;
			}
			else if(isLeft) 
			{
				platformController.isLeft = true;
				spawnpoint += disperse;
				platformController.leftObstacle = true;
			}
			
			GameObject secondspring = obstacles.AddChild(multiSpringPlatform);
			secondspring.transform.localPosition = new Vector2(spawnpoint, verticalOffset);
			Vector2 newscale = current.transform.localScale;
			newscale.x *= -1;
			secondspring.transform.localScale = newscale;
			MultiSpringController secondPlatformController = secondspring.GetComponent<MultiSpringController>();
			secondPlatformController.isLeft = platformController.isLeft;
			if(!platformController.leftObstacle) secondPlatformController.leftObstacle = true;
			else if(platformController.leftObstacle) secondPlatformController.leftObstacle = false;
			
			// The next lines return x to the pair's first spring and then shift it by 100 either
			// way, so the rows drift: the first springs sit at 0, then at ±100, then at -200, 0 or
			// 200.
			int choice =  Random.Range(0, 2);
			if(!isLeft) 
				spawnpoint += disperse;
			else if(isLeft) 
				spawnpoint -= disperse;
			if(choice == 0) spawnpoint -= 100;
			if(choice == 1) spawnpoint += 100;
			// Uses the shared field, so the rows sit at 0, 120 and 240 above the starting height.
			verticalOffset += 120;
		}
		// For example, 200 + 100 × 3 = 500.
		gateOffset = gateOffset + (100 * springOffset);
		NGUISpawnTriggerSpawner.Instance.spawnTriggerPoint(gateOffset);
		NGUIGateSpawner.Instance.spawnPointGate(gateOffset);
		// The loop left verticalOffset 360 higher, so it is reset here.
		verticalOffset = 0;
	}

	/// <summary>
	/// Builds a wheel of 2 to 4 platforms on a radius of 240 around a new pivot; each platform is
	/// parented to the pivot and set to orbit it.
	/// </summary>
	private void SpawnSmallRotator()
	{
		bool isLeft = IsLeft();
		int spawnnum = Random.Range(2, 5);
		int disperse = 240;
		
		GameObject pointObject = obstacles.AddChild(rotatePoint);
		// When nested, verticalOffset is 705, so the pivot shares the outer wheel's center
		// whenever that wheel started at 0. Otherwise the pivot sits one radius up, which puts the
		// bottom of the circle at verticalOffset.
		if (insideSpawn) {
			pointObject.transform.localPosition = new Vector2 (0, verticalOffset);
		} else if (!insideSpawn) {
			pointObject.transform.localPosition = new Vector2 (0, disperse + verticalOffset);
		}
		// Integer division happens before the float store: 2, 3 and 4 platforms give 180, 120 and
		// 90 degrees, and lastDegrees is half of that, between the first two platforms.
		float degreesBetween = 360/spawnnum;
		float lastDegrees = degreesBetween/2;
		for (int i = 0; i < spawnnum; i++) 
		{
			float degrees = degreesBetween*i;
			// The point is in the obstacles' local space, so it must be applied before
			// reparenting: setting transform.parent keeps the world position, and the pivot is
			// itself a child of obstacles.
			Vector2 mathpoint = CalcCoordinates(pointObject.transform.localPosition, disperse, degrees);
			GameObject current = obstacles.AddChild(smallRotatePlatform);
			current.transform.localPosition = mathpoint;
			// The rotation follows the platform's angle, so every platform keeps the same
			// orientation relative to the center.
			current.transform.localRotation = Quaternion.Euler(0,0,-270+degrees);
			RotatorController platformController = current.GetComponent<RotatorController>();
			current.transform.parent = pointObject.transform;
			// The controller orbits around rotatePoint, and leftOrRight picks the direction: 1
			// when isLeft is false.
			platformController.rotatePoint = pointObject;
			if (!isLeft) 
			{
				platformController.leftOrRight = 1;
			}
			else if (isLeft) 
			{
				platformController.leftOrRight = 0;
			}
			
			// Gets the same value on every iteration.
			rotatorGemPoint = CalcCoordinates(pointObject.transform.localPosition, disperse, lastDegrees);
			

		}
		// The gem sits between the first two platforms, orbits with them and takes type 2.
		if (GemTime()) {
			GameObject gem = NGUIGemSpawner.Instance.spawnRotatingGem();
			gem.transform.localPosition = rotatorGemPoint;
			gem.transform.localRotation = Quaternion.Euler (0,0,-90 + lastDegrees);
			RotatorController platformController = gem.GetComponent<RotatorController> ();
			gem.transform.parent = pointObject.transform;
			platformController.rotatePoint = pointObject;
			if (!isLeft) {
				platformController.leftOrRight = 1;
			} else if (isLeft) {
				platformController.leftOrRight = 0;
			}
			GemController gemc = gem.GetComponent<GemController>();
			gemc.type = 2;
		}

		// Gate sits one radius above the center, at the top of the circle, plus the base offset.
		// Example: 240+240+200 = 680. Nested, the shared gateOffset is left to the outer wheel.
		if (insideSpawn) {
			NGUIGateSpawner.Instance.spawnPointGate (pointObject.transform.localPosition.y + disperse + gateOffset + 705);

		} else if (!insideSpawn) {
			gateOffset = pointObject.transform.localPosition.y + disperse + gateOffset;
			NGUISpawnTriggerSpawner.Instance.spawnTriggerPoint (gateOffset);
			NGUIGateSpawner.Instance.spawnPointGate (gateOffset);
		}

	}
	/// <summary>
	/// Same wheel as SpawnSmallRotator, with 3 or 4 platforms (120 or 90 degrees apart), a radius
	/// of 454 and a speed of 70; it is never nested, so it always makes a trigger.
	/// </summary>
	private void SpawnMediumRotator()
	{
		bool isLeft = IsLeft();
		int spawnnum = Random.Range(3, 5);
		int disperse = 454;
		GameObject pointObject = obstacles.AddChild(rotatePoint);
		pointObject.transform.localPosition = new Vector2(0, disperse + verticalOffset);
		float degreesBetween = 360/spawnnum;
		float lastDegrees = degreesBetween/2;
		for (int i = 0; i < spawnnum; i++) 
		{
			float degrees = degreesBetween*i;
			Vector2 mathpoint = CalcCoordinates(pointObject.transform.localPosition, disperse, degrees);
			GameObject current = obstacles.AddChild(mediumRotatePlatform);
			current.transform.localPosition = mathpoint;
			current.transform.localRotation = Quaternion.Euler(0,0,-270+degrees);
			RotatorController platformController = current.GetComponent<RotatorController>();
			current.transform.parent = pointObject.transform;
			platformController.rotatePoint = pointObject;
			platformController.rotateSpeed = 70;
			if (!isLeft) 
			{
				platformController.leftOrRight = 1;
			}
			else if (isLeft) 
			{
				platformController.leftOrRight = 0;
			}
			
			rotatorGemPoint = CalcCoordinates(pointObject.transform.localPosition, disperse, lastDegrees);
		}
		
		if (GemTime()) {
			GameObject gem = NGUIGemSpawner.Instance.spawnRotatingGem();
			RotatorController platformController = gem.GetComponent<RotatorController> ();
			gem.transform.localPosition = rotatorGemPoint;
			gem.transform.parent = pointObject.transform;
			gem.transform.localRotation = Quaternion.Euler (0,0,-90 + lastDegrees);
			platformController.rotatePoint = pointObject;
			if (!isLeft) {
				platformController.leftOrRight = 1;
			} else if (isLeft) {
				platformController.leftOrRight = 0;
			}
			platformController.rotateSpeed = 70;
			GemController gemc = gem.GetComponent<GemController>();
			gemc.type = 2;
		}
		// Top of the circle plus the base: 454 + 454 + 200 = 1108 at verticalOffset 0.
		gateOffset = pointObject.transform.localPosition.y + disperse + gateOffset;
		NGUIGateSpawner.Instance.spawnPointGate(gateOffset);
		NGUISpawnTriggerSpawner.Instance.spawnTriggerPoint(gateOffset);
	}
	/// <summary>
	/// Places 5 or 6 platforms, 72 or 60 degrees apart, on a 705 radius at speed 50.
	/// </summary>
	private void SpawnBigRotator()
	{
		bool isLeft = IsLeft();
		int spawnnum = Random.Range(5, 7);
		int disperse = 705;

		GameObject pointObject = obstacles.AddChild(rotatePoint);
		pointObject.transform.localPosition = new Vector2(0, disperse + verticalOffset);
		float degreesBetween = 360/spawnnum;
		float lastDegrees = degreesBetween/2;
		for (int i = 0; i < spawnnum; i++) 
		{
			float degrees = degreesBetween*i;
			Vector2 mathpoint = CalcCoordinates(pointObject.transform.localPosition, disperse, degrees);
			GameObject current = obstacles.AddChild(biggestRotatePlatform);
			current.transform.localPosition = mathpoint;
			current.transform.localRotation = Quaternion.Euler(0,0,-270+degrees);
			RotatorController platformController = current.GetComponent<RotatorController>();
			current.transform.parent = pointObject.transform;
			platformController.rotatePoint = pointObject;
			platformController.rotateSpeed = 50;
			if (!isLeft) 
			{
				platformController.leftOrRight = 1;
			}
			else if (isLeft) 
			{
				platformController.leftOrRight = 0;
			}
			
			rotatorGemPoint = CalcCoordinates(pointObject.transform.localPosition, disperse, lastDegrees);
		}
		if (GemTime()) {
			GameObject gem = NGUIGemSpawner.Instance.spawnRotatingGem();
			RotatorController platformController = gem.GetComponent<RotatorController>();
			gem.transform.localPosition = rotatorGemPoint;
			gem.transform.parent = pointObject.transform;
			gem.transform.localRotation = Quaternion.Euler (0, 0, -90 + lastDegrees);
			platformController.rotatePoint = pointObject;
			if (!isLeft) {
				platformController.leftOrRight = 1;
			} else if (isLeft) {
				platformController.leftOrRight = 0;
			}
			platformController.rotateSpeed = 50;
			GemController gemc = gem.GetComponent<GemController> ();
			gemc.type = 2;
		}
		// 705 + 705 + 200 = 1610 at verticalOffset 0.
		gateOffset = pointObject.transform.localPosition.y + disperse + gateOffset;
		NGUIGateSpawner.Instance.spawnPointGate(gateOffset);
		NGUISpawnTriggerSpawner.Instance.spawnTriggerPoint(gateOffset);
	}

	/// <summary>
	/// Places six platforms 60 degrees apart on a 705 radius and builds a second layout, drawn from
	/// cases 0 to 3, at the wheel's center height.
	/// </summary>
	private void SpawnBiggestRotator()
	{
		bool isLeft = IsLeft();
		int spawnnum = 6;
		int disperse = 705;

		// Set before the nested SpawnRandom, so that layout adds 705 to its gate and makes no
		// trigger; it is cleared after that call.
		insideSpawn = true;
		GameObject pointObject = obstacles.AddChild(rotatePoint);
		pointObject.transform.localPosition = new Vector2(0, disperse + verticalOffset);
		float degreesBetween = 360 / spawnnum;
		float lastDegrees = degreesBetween/2;
		for (int i = 0; i < spawnnum; i++) 
		{
			float degrees = degreesBetween*i;
			Vector2 mathpoint = CalcCoordinates(pointObject.transform.localPosition, disperse, degrees);
			GameObject current = obstacles.AddChild(bigRotatePlatform);
			current.transform.localPosition = mathpoint;
			current.transform.localRotation = Quaternion.Euler(0, 0, -270 + degrees);
			RotatorController platformController = current.GetComponent<RotatorController>();
			current.transform.parent = pointObject.transform;
			platformController.rotatePoint = pointObject;
			platformController.rotateSpeed = 50;
			if (!isLeft) 
			{
				platformController.leftOrRight = 1;
			}
			else if (isLeft) 
			{
				platformController.leftOrRight = 0;
			}
			
			// 497 from the center, inside the ring, unlike the other wheels, whose gem rides on
			// the platform circle.
			rotatorGemPoint = CalcCoordinates(pointObject.transform.localPosition, disperse - 208, lastDegrees);
		}
		if (GemTime()) {
			GameObject gem = NGUIGemSpawner.Instance.spawnRotatingGem();
			RotatorController platformController = gem.GetComponent<RotatorController>();
			gem.transform.localPosition = rotatorGemPoint;
			gem.transform.parent = pointObject.transform;
			gem.transform.localRotation = Quaternion.Euler (0, 0, -90 + lastDegrees);
			platformController.rotatePoint = pointObject;
			if (!isLeft) {
				platformController.leftOrRight = 1;
			} else if (isLeft) {
				platformController.leftOrRight = 0;
			}
			GemController gemc = gem.GetComponent<GemController>();
			gemc.type = 2;
		}
		// The nested layout starts at y 705, the wheel's center when the wheel began at 0. It gets
		// a gem only if it is the small rotator, because Update adds no gem for case 9.
		verticalOffset = disperse;
		SpawnRandom(Random.Range(0, 4));
		insideSpawn = false;
		// Reset before the gate math, which does not read it.
		verticalOffset = 0;

		// Adds the radius twice, for 1610 at verticalOffset 0 with the default 200. This trigger
		// replaces the one the nested layout skipped.
		gateOffset = pointObject.transform.localPosition.y + disperse + gateOffset;
		NGUIGateSpawner.Instance.spawnPointGate(gateOffset);
		NGUISpawnTriggerSpawner.Instance.spawnTriggerPoint(gateOffset);
	}

	/// <summary>
	/// Places 7 or 8 line platforms on a 650 radius at speed 50, with no direction set and no gem.
	/// </summary>
	private void SpawnLineRotate()
	{
		int spawnnum = Random.Range(7, 9);
		int disperse = 650;
		
		GameObject pointObject = obstacles.AddChild(rotatePoint);
		pointObject.transform.localPosition = new Vector2(0, disperse + verticalOffset);
		// 360/7 is 51 in integer math, so seven platforms end at 306 degrees and leave a 54-degree
		// gap before 360; eight platforms are exactly 45 apart.
		float degreesBetween = 360/spawnnum;
		for (int i = 0; i < spawnnum; i++) 
		{
			float degrees = degreesBetween*i;
			Vector2 mathpoint = CalcCoordinates(pointObject.transform.localPosition, disperse, degrees);
			GameObject current = obstacles.AddChild(lineRotatePlatform);
			current.transform.localPosition = mathpoint;
			// The rotation is the plain angle, unlike the -270 + angle used by the other wheels.
			current.transform.localRotation = Quaternion.Euler(0,0,degrees);
			RotatorController platformController = current.GetComponent<RotatorController>();
			current.transform.parent = pointObject.transform;
			platformController.rotatePoint = pointObject;
			platformController.rotateSpeed = 50;
		}
		// 650 + 650 + 200 = 1500 at verticalOffset 0.
		gateOffset = pointObject.transform.localPosition.y + disperse + gateOffset;
		NGUIGateSpawner.Instance.spawnPointGate(gateOffset);
		NGUISpawnTriggerSpawner.Instance.spawnTriggerPoint(gateOffset);
		
	}

	/// <summary>
	/// Alternates line and medium platforms on a 600 radius at speed 40; with seven platforms, both
	/// the first and the last are line platforms.
	/// </summary>
	private void SpawnAlternateRotate()
	{
		int side = 0;
		int spawnnum = Random.Range(7, 9);
		int disperse = 600;
		
		GameObject pointObject = obstacles.AddChild(rotatePoint);
		pointObject.transform.localPosition = new Vector2(0, disperse + verticalOffset);
		float degreesBetween = 360/spawnnum;
		for (int i = 0; i < spawnnum; i++) 
		{
			float degrees = degreesBetween*i;
			Vector2 mathpoint = CalcCoordinates(pointObject.transform.localPosition, disperse, degrees);
			
			if(side == 0)
			{
				GameObject current = obstacles.AddChild(lineRotatePlatform);
				current.transform.localPosition = mathpoint;
				current.transform.localRotation = Quaternion.Euler(0,0,degrees);
				RotatorController platformController = current.GetComponent<RotatorController>();
				current.transform.parent = pointObject.transform;
				platformController.rotatePoint = pointObject;
				platformController.rotateSpeed = 40;
				side = 1;
			}
			else if(side == 1) 
			{
				mathpoint = CalcCoordinates(pointObject.transform.localPosition, disperse, degrees);
				GameObject current = obstacles.AddChild(mediumRotatePlatform);
				current.transform.localPosition = mathpoint;
				current.transform.localRotation = Quaternion.Euler(0,0,-270+degrees);
				RotatorController platformController = current.GetComponent<RotatorController>();
				current.transform.parent = pointObject.transform;
				platformController.rotatePoint = pointObject;
				platformController.rotateSpeed = 40;
				side = 0;
			}
		}
		// 600 + 600 + 200 = 1400 at verticalOffset 0.
		gateOffset = pointObject.transform.localPosition.y + disperse + gateOffset;
		NGUIGateSpawner.Instance.spawnPointGate(gateOffset);
		NGUISpawnTriggerSpawner.Instance.spawnTriggerPoint(gateOffset);
		
	}

	/// <summary>
	/// The integer range is 0 to 99: a GemChance of 50 passes on 50 of the 100 values, 100 always
	/// passes and 0 never does.
	/// </summary>
	private bool GemTime()
	{
		return(GemChance > Random.Range(0, 100));
	}

	/// <summary>
	/// Returns the first entry that is inactive in the hierarchy, or null when every entry is
	/// active or the list is empty.
	/// </summary>
	public GameObject SearchPool(List<GameObject> someList)
	{
		for (int i = 0; i < someList.Count; i++)
		{
			if (!someList[i].activeInHierarchy) return(someList[i]);
		}
		return(null);
	}

	/// <summary>
	/// Placed at the gate height the layout just used, because Update calls this before resetting
	/// gateOffset.
	/// </summary>
	void SpawnAverageLine()
	{
		GameObject current = obstacles.AddChild(averageScoreLine);
		current.transform.localPosition = new Vector2(0, gateOffset);
	}
	void SpawnHighScoreLine()
	{
		GameObject current = obstacles.AddChild(highScoreLine);
		current.transform.localPosition = new Vector2(0, gateOffset);
	}

	/// <summary>
	/// Values outside 0 to 13 spawn nothing.
	/// </summary>
	void SpawnRandom(int randomCase)
	{
		switch(randomCase) 
		{
		case 0:
			SpawnScrolling();
			break;
		case 1:
			SpawnBigScrolling();
			break;
		case 2:
			SpawnSprings();
			break;
			case 3:
			SpawnSmallRotator();
			break;
		case 4:
			SpawnScrollingUpAndDown();
			break;
		case 5:
			SpawnBigScrollingUpAndDown();
			break;
		case 6:
			SpawnSpringsUpAndDown();
			break;
		case 7:
			SpawnMediumRotator();
			break;
		case 8:
			SpawnBigRotator();
			break;
		case 9:
			SpawnBiggestRotator();
			break;
		case 10:
			SpawnSingleSpring();
			break;
		case 11:
			SpawnMultipleSprings();
			break;
		case 12:
			SpawnAlternateRotate();
			break;
		case 13:
			SpawnLineRotate();
			break;
		}
	}
}
