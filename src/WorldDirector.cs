/*
 * Builds the track one segment at a time along the forward axis and splits each segment into
 * evenly spaced slots that stay empty, become open ground with gems or a power-up, or hold an
 * obstacle. SpawnSegment gets the prefab from ChooseNextSegment, which uses meter countdowns to
 * move out from a base group and a base environment and back again. It then fills the segment's
 * slots one by one. Each obstacle roll stores its type, width and lane in fields, and the gem-row
 * placer reads them right after to put gems on a lane the obstacle left open. Start must run
 * StartObstaclesGeneration before laying the first segments, because that call sets slot spacing
 * and the tutorial flag.
 */
using UnityEngine;

public class WorldDirector : MonoBehaviour
{
	public bool changeEnvironmentEnabled=true;

	public bool verboseDebug;
	public GameObject[] tutorialSegments;
	public GameObject[] segments;
	public Environment[] environments;
	public GameObject emptyObstacle;

	public Camera gameCamera;
	public float segmentLenght;
	/// <summary>
	/// Number of segments Start lays out up front; further segments appear only when SpawnSegment
	/// is called again.
	/// </summary>
	public int visibleSegments=8;

	
	/// <summary>
	/// Index of the next segment to place; it sets that segment's forward position and is compared
	/// against the tutorial length and the opening no-obstacle and no-collectable thresholds.
	/// </summary>
	private int _segmentCount;
	private int _currentGroupIndex;
	/// <summary>
	/// Environment 0 acts as the base that every other environment returns to; play starts in the
	/// environment set here.
	/// </summary>
	public int _currentEnvironmentIndex=1;
	/// <summary>
	/// Set when the chosen segment is an environment transition, which forces all of its slots into
	/// the open branch; cleared at the end of each non-tutorial SpawnSegment.
	/// </summary>
	public bool _environmentChangedThisSpawn;

	private SegmentGroup _currentGroup;
	
	/// <summary>
	/// Position inside _currentGroup.segments of the last picked segment, reset to 0 whenever the
	/// group changes.
	/// </summary>
	private int _lastInternalSegmentIndex;
	
	public float minGroupMeters=400f;
	public float maxGroupMeters=400f;
	/// <summary>
	/// Counts down by segmentLenght per non-tutorial segment; with 400 and a length of 30 it
	/// reaches -20 after 14 segments, so the 15th choice switches group.
	/// </summary>
	private float _metersBeforeChangeGroup;

	public float minEnvironmentMeters=50000f;
	public float maxEnvironmentMeters=50000f;
	/// <summary>
	/// Counts down the same way, but it is only checked while the base group is active.
	/// </summary>
	private float _metersBeforeChangeEnvironment;
	private int _tempInt;
	
	///// OBSTACLES
	public float[] tracksXCoordinate;
	/// <summary>
	/// Slots per segment; spacing is segmentLenght divided by this, so call
	/// ObstaclePerSegmentChanged after changing it at runtime.
	/// </summary>
	public int obstaclesPerSegment;

	/// <summary>
	/// Forward coordinate of the current slot; it advances by _obstacleDistance every slot,
	/// including slots left empty.
	/// </summary>
	private float _obstacleSpawnPosition;
	private float _obstacleDistance;

	/// <summary>
	/// Obstacles and collectables only start once _segmentCount exceeds these values, so the
	/// opening segments stay clear.
	/// </summary>
	public int segmentsWithoutObstacles=2;
	public int segmentsWithoutCollectables=1;

	/// <summary>
	/// Percent chances compared against Random.Range(0,100), which yields 0 to 99, so 0 never fires
	/// and 100 always does.
	/// </summary>
	public int terrainType_Open_Probability;
	public int collectableOnOpen_Probability;
	public int powerUpOnOpen_Probability;
	public int collectableOnObstacle_Probability;
	public int powerUpOnObstacle_Probability;

	public int probability_obstacleType_Low=40;
	public int probability_obstacleType_High=40;
	
	/// <summary>
	/// Width thresholds are cumulative per obstacle type: with LowFull 20 and LowNarrow 40, rolls
	/// 0-19 give FULL, 20-59 NARROW and 60-99 MEDIUM.
	/// </summary>
	public int probability_Width_LowFull=20;
	public int probability_Width_LowNarrow=40;
	public int probability_Width_HighFull=20;
	public int probability_Width_HighNarrow=40;
	public int probability_Width_BurnableFull=20;
	public int probability_Width_BurnableNarrow=40;
	public int probability_Position_NarrowLeft=25;
	public int probability_Position_NarrowRight=25;
	public int probability_Position_MediumLeft=25;
	public int probability_Position_MediumRight=25;

	///////// GEMS
	public GameObject[] gems;
	/// <summary>
	/// Per-gem percent weights, summed in order; a roll at or above their total places no gems.
	/// </summary>
	public int[] gemsProbability;
	public float gemSpace = 5f;
	/// <summary>
	/// Lane of the most recent gem row, used to steer the power-up lane choice.
	/// </summary>
	private int _lastGemRowTrackIndex;
	
	//POWERUPs
	public GameObject[] powerups;
	public int[] powerupsProbability;
	
	/// <summary>
	/// Last obstacle roll, written by RandomizeObstacleValues and read by SpawnObstacle and
	/// SpawnGemRowInObstacleSector within the same slot.
	/// </summary>
	private ObstacleType _obstacleType;
	private ObstacleWidth _obstacleWidth;
	private ObstaclePosition _obstaclePosition;

	public int burnableObstacleSegmentSpace=5;
	
	private bool _tutorialIsEnabled;
	
	/// <summary>
	/// One flag per lane marking lanes an obstacle left open with a placeholder; SpawnObstacle
	/// writes indices 0 to 2 directly, so three lanes are expected.
	/// </summary>
	private bool[] _freeTrackCoordinates;

	/// <summary>
	/// Segment index of the last burnable obstacle, used to space burnables apart.
	/// </summary>
	private int _lastBurnableSegment;

	#region Singleton Pattern
	private static WorldDirector _instance = null; 
	/// <summary>
	/// Returns the registered instance, otherwise searches the scene, otherwise creates a new
	/// GameObject carrying the component, so callers always get a director.
	/// </summary>
	public static WorldDirector instance {
		get { 
			if (_instance == null) {
				_instance = FindObjectOfType( typeof( WorldDirector ) ) as WorldDirector;
			} 
			
			if ( _instance == null) {
				GameObject container = new GameObject( "WorldDirector" );
				_instance = container.AddComponent( typeof( WorldDirector ) ) as WorldDirector;
				Debug.Log( "Could not locate an WorldDirector object.\n WorldDirector was Generated Automaticly." );
			}
						
			return _instance; 
		}
	}

	/// <summary>
	/// Unlike instance, this never searches or creates; it only reports whether one is registered
	/// and still exists, using Unity's destroyed-object null check.
	/// </summary>
	public static bool ThereIsAnActiveInstance(){
		return _instance!=null&&_instance.gameObject != null;
	}
	#endregion
    void Awake(){
		// The most recently awakened director replaces any earlier registration.
		_instance = this;
    }
	void OnDestroy(){
		_instance = null;
	}
	
	#region ObstacleGeneration

	private void Start()
	{
		_freeTrackCoordinates=new bool[tracksXCoordinate.Length];
		_metersBeforeChangeGroup = Random.Range (minGroupMeters, maxGroupMeters);
		_metersBeforeChangeEnvironment = Random.Range(minEnvironmentMeters, maxEnvironmentMeters);

		// Begins in group 0, the base group, of the starting environment.
		_currentGroup = environments[_currentEnvironmentIndex].groups[_currentGroupIndex];
		_lastInternalSegmentIndex =  0;

		// Must come before the spawn loop, since it sets slot spacing, the first slot position and
		// whether tutorial segments are used.
		StartObstaclesGeneration();

		for(int i=0;i<visibleSegments;i++)
		{
			SpawnSegment ();
		}
	}
	
	public void SpawnSegment(){

		// Tutorial segments are laid out in order and do not advance the group or environment
		// countdowns.
		if(_segmentCount < tutorialSegments.Length && _tutorialIsEnabled){
			
			GameObject go = GameObjectPool.SpawnObject(tutorialSegments[_segmentCount]);
			// Forward position is index times segment length, so segment 3 with length 30 sits at
			// 90.
			go.transform.position =  Vector3.forward * _segmentCount * segmentLenght;

			SpawnObstaclesInASegment();
			_segmentCount++;
		}
		else{
			
			GameObject go = GameObjectPool.SpawnObject(ChooseNextSegment());
			go.transform.position =  Vector3.forward * _segmentCount * segmentLenght;

			// Runs after ChooseNextSegment so every slot sees a transition flag it set, and before
			// the increment so the slot code sees this segment's index.
			SpawnObstaclesInASegment();
			
			_segmentCount++;


			_metersBeforeChangeGroup -= segmentLenght;
			_metersBeforeChangeEnvironment -= segmentLenght;


			// Only the transition segment itself gets forced-open slots.
			_environmentChangedThisSpawn=false;
		}
	}
	
	/// <summary>
	/// Group 0 is the hub: from it the code either leaves the environment or moves to a random
	/// other group through that group's entry segment, while any other group returns to 0 through
	/// its exit segment once its meters run out. Environment changes are only considered from group
	/// 0, so a non-base group always finishes first.
	/// </summary>
	private GameObject ChooseNextSegment(){


	
		if(_currentGroupIndex==0){
			if(IsTimeToChangeEnvironment())
			{
				_environmentChangedThisSpawn=true;
				// Leaving the base environment uses the new environment's entry segment, so
				// ChangeEnvironment runs before it is read; leaving another environment uses its
				// own exit segment, so that is read before switching to 0.
				if(_currentEnvironmentIndex==0){
					ChangeEnvironment();
					return environments[_currentEnvironmentIndex].fromBaseEnvironmentSegment;
				}
				else{
					GameObject go= environments[_currentEnvironmentIndex].toBaseEnvironmentSegment;
					ChangeEnvironment(0);
					return go;
				}

			}
			else if(IsTimeToChangeGroup())
			{
				ChangeGroup();
				return _currentGroup.fromBaseSegment;
			}
		}else if(IsTimeToChangeGroup())
		{
			GameObject go = _currentGroup.toBaseSegment;
			ChangeGroup(0);
			return go ;
		}

		
		// Steps forward by 1 to n-2 places and wraps, so with 4 segments and last index 3 a step
		// of 1 or 2 gives 0 or 1, never repeating the previous segment.
		_tempInt=_currentGroup.segments.Length;

		if(_tempInt>1){
			_lastInternalSegmentIndex = (_lastInternalSegmentIndex  + Random.Range(1, _tempInt-1)) % _tempInt;
		}
		else{
			_lastInternalSegmentIndex=0;
		}
		
		return _currentGroup.segments[_lastInternalSegmentIndex];
	}
	
	private bool IsTimeToChangeGroup()
	{
		return _metersBeforeChangeGroup < 0;
	}
	
	/// <summary>
	/// Adds 1 to len-1 before wrapping, so with more than one group the new group differs from the
	/// current one: with 4 groups and index 0 it becomes 1, 2 or 3.
	/// </summary>
	private void ChangeGroup()
	{
		int len = environments[_currentEnvironmentIndex].groups.Length;
		_currentGroupIndex+=Random.Range(1, len);
		_currentGroupIndex = _currentGroupIndex % len;
		ChangeGroup (_currentGroupIndex);
	}

	/// <summary>
	/// Resets the internal segment index and draws a fresh group countdown.
	/// </summary>
	private void ChangeGroup( int targetGroup )
	{
		_lastInternalSegmentIndex = 0;
		_currentGroupIndex = targetGroup;
		
		_currentGroup = environments[_currentEnvironmentIndex].groups[_currentGroupIndex];
		_metersBeforeChangeGroup = Random.Range (minGroupMeters, maxGroupMeters);

		if(verboseDebug){
			Debug.Log("Change group at segment count " + _segmentCount 
			          + ": switch to group " + targetGroup);
		}

	}

	private bool IsTimeToChangeEnvironment()
	{
		return changeEnvironmentEnabled && _metersBeforeChangeEnvironment < 0;
	}
	
	/// <summary>
	/// Uses the same offset-and-wrap as ChangeGroup: with 3 environments and index 0 it lands on 1
	/// or 2.
	/// </summary>
	private void ChangeEnvironment()
	{
		_lastInternalSegmentIndex = 0;
		_currentEnvironmentIndex+=Random.Range(1, environments.Length);
		_currentEnvironmentIndex = _currentEnvironmentIndex % environments.Length;
		ChangeEnvironment (_currentEnvironmentIndex);
	}

	/// <summary>
	/// Entering an environment always starts in its base group 0, whose countdown is redrawn as
	/// well.
	/// </summary>
	private void ChangeEnvironment( int targetEnvironment )
	{
		_currentEnvironmentIndex = targetEnvironment;
		_metersBeforeChangeEnvironment = Random.Range (minEnvironmentMeters, maxEnvironmentMeters);
		ChangeGroup (0);
		
		if(verboseDebug){
			Debug.Log("Change Environment at segment count " + _segmentCount 
			          + ": switch to environment " + _currentEnvironmentIndex);
		}
	}
	
	/// <summary>
	/// Recomputes slot spacing only; the current slot position is left where it is.
	/// </summary>
	public void ObstaclePerSegmentChanged(){
		_obstacleDistance = segmentLenght/obstaclesPerSegment;
	}

	private void StartObstaclesGeneration(){
		// With segmentLenght 30 and 3 slots per segment, the first segment's slots sit at -30, -20
		// and -10, and the next segment's at 0, 10 and 20.
		_obstacleSpawnPosition = -segmentLenght;
		_obstacleDistance = segmentLenght/obstaclesPerSegment;
		// The tutorial runs only if GameDirector enables it and GameData does not ask to skip it.
		_tutorialIsEnabled=GameDirector.instance.tutorialEnabled && !GameData.instance.skipTutorial;
		_lastBurnableSegment = 0;
		_lastGemRowTrackIndex=0;
	}

	private void SpawnObstaclesInASegment(){

		for(int i=0;i<obstaclesPerSegment;i++){
			SpawnStuffIfNeeded();
		}
		
	}

	/// <summary>
	/// Decides the content of one slot, then always advances the slot position even when nothing is
	/// placed, which keeps slot spacing tied to segments.
	/// </summary>
	private void SpawnStuffIfNeeded(){


		//Não "spawna nada nos segmentos de tutorial"
		if(_segmentCount<tutorialSegments.Length && _tutorialIsEnabled){
			
		}
		else if(_environmentChangedThisSpawn || Random.Range(0,100)<terrainType_Open_Probability){
			
			// On open ground, collectables appear only after the opening segments, and with
			// powerUpOnOpen_Probability percent a power-up replaces the gem row.
			if(_segmentCount > segmentsWithoutCollectables && Random.Range(0,100)<collectableOnOpen_Probability){
                if (Random.Range(0, 100) < powerUpOnOpen_Probability) {
                    SpawnPowerUp();
                } else {
                    SpawnGemRowInOpenSector();
                }
			}
			
		}
		else if(_segmentCount > segmentsWithoutObstacles){
			// Reached only past segmentsWithoutObstacles, so earlier non-open slots stay empty.
			// The obstacle spawns first because the gem row below reads its width and lane.
			SpawnObstacle();
			if(Random.Range(0,100)<collectableOnObstacle_Probability){
                if (Random.Range(0, 100) < powerUpOnObstacle_Probability) {
                    SpawnPowerUp();
                } else {
                    SpawnGemRowInObstacleSector();
                }
			}
			
		}
		
		_obstacleSpawnPosition += _obstacleDistance;
	
	}

    /// <summary>
    /// Picks a power-up by cumulative weights and places it mid-slot, one unit up; the lane is the
    /// last gem-row lane plus 0 to lane count minus 2, so with 3 lanes and last lane 2 it is lane 2
    /// or 0.
    /// </summary>
    private void SpawnPowerUp() {

        int rand = Random.Range(0, 100);
        int combinedProbability=0;
        
        for (int i=0; i < powerups.Length; i++) {
            // Weights come from the current environment, while the prefabs come from this
            // director's powerups array, indexed in parallel.
            combinedProbability += environments[_currentEnvironmentIndex].powerupsProbability[i];
            if (rand < combinedProbability) {
                GameObject go=GameObjectPool.SpawnObject(powerups[i]);
                go.transform.position = Vector3.forward * (_obstacleSpawnPosition + (_obstacleDistance / 2));
                go.transform.position += Vector3.right * tracksXCoordinate[(_lastGemRowTrackIndex + Random.Range(0, tracksXCoordinate.Length-1)) % tracksXCoordinate.Length];
                go.transform.position += Vector3.up * 1f;
                break;
            }
        }
    }

	/// <summary>
	/// Weighted gem pick on a random lane. Row length is gems.Length minus the index, so with 3 gem
	/// types index 0 gives 3 gems and index 2 gives 1. With weights 60, 30, 10, a roll of 75 passes
	/// 60 and stops at 90, choosing index 1.
	/// </summary>
	private void SpawnGemRowInOpenSector(){
		int rand = Random.Range(0,100);
		int combinedProbability=0;
	
		for(int i=0; i< gems.Length; i++){
			combinedProbability += gemsProbability[i];
			if(rand < combinedProbability){
				SpawnGemRow(i, Random.Range(0,tracksXCoordinate.Length), (gems.Length-i));
				break;
			}
		}
	}

	/// <summary>
	/// Puts the row on a lane the obstacle left open, matching SpawnObstacle's placeholders: MEDIUM
	/// LEFT leaves lane 2, other MEDIUM leaves lane 0, and NARROW picks one of its two free lanes
	/// 50/50. FULL has no branch, so no row is placed.
	/// </summary>
	private void SpawnGemRowInObstacleSector(){
		int rand = Random.Range(0,100);
		int combinedProbability=0;

		for(int i=0; i< gems.Length; i++){
			combinedProbability += gemsProbability[i];
			if(rand < combinedProbability){
				
				// Acrescenta o tamanho do Gem no obstaculo criado na linha do coletavel mais valioso 
				// (começa do mais valioso/indice maior, vai descendo se no final da lista tiver gems=null)
				if(_obstacleWidth == ObstacleWidth.MEDIUM){
					
					if(_obstaclePosition == ObstaclePosition.LEFT){
						SpawnGemRow(i, 2, (gems.Length-i));
					}
					else{
						SpawnGemRow(i, 0,  (gems.Length-i));
					}
					
				}
				else if(_obstacleWidth == ObstacleWidth.NARROW){
					
					switch(_obstaclePosition){
					
					case ObstaclePosition.LEFT:
						if(Random.Range(0,100)<50){
							SpawnGemRow(i, 1, (gems.Length-i));
						}
						else{
							SpawnGemRow(i, 2, (gems.Length-i));
						}
						break;
					case ObstaclePosition.MIDDLE:
						if(Random.Range(0,100)<50){
							SpawnGemRow(i, 0, (gems.Length-i));
						}
						else{
							SpawnGemRow(i, 2, (gems.Length-i));
						}
						break;
					case ObstaclePosition.RIGHT:
						if(Random.Range(0,100)<50){
							SpawnGemRow(i, 0, (gems.Length-i));
						}
						else{
							SpawnGemRow(i, 1, (gems.Length-i));
						}
						break;
					}
					
				}
				break;
			}
		}

	}
	
	/// <summary>
	/// Records the lane, then lays gemCount gems gemSpace apart starting two spaces before the
	/// slot: with gemSpace 5 and slot 20, three gems land at 10, 15 and 20.
	/// </summary>
	private void SpawnGemRow(int gemIndex, int trackIndex, int gemCount){
		_lastGemRowTrackIndex = trackIndex;
		GameObject go;
		for(int i=0; i<gemCount; i++){
			
			go=GameObjectPool.SpawnObject(gems[gemIndex]);
			
			go.transform.position = Vector3.forward *(_obstacleSpawnPosition - (gemSpace*2) + (i*gemSpace));
			go.transform.position += Vector3.right * tracksXCoordinate[trackIndex];
			go.transform.position += Vector3.up *1f;
		}
	}

	/// <summary>
	/// Same weighted pick as the open-sector row, but always five gems, and the lane is not
	/// recorded.
	/// </summary>
	private void SpawnGem(){
		int rand = Random.Range(0,100);
		int combinedProbability=0;

		for(int i=0; i< gems.Length; i++){
			combinedProbability += gemsProbability[i];
			if(rand < combinedProbability){
				int trackIndex = Random.Range(0,tracksXCoordinate.Length);
				
				GameObject go;
				for(int j=0; j<5; j++){
					
					go=GameObjectPool.SpawnObject(gems[i]);
					
					go.transform.position = Vector3.forward *(_obstacleSpawnPosition - (gemSpace*2) + (j*gemSpace));
					go.transform.position += Vector3.right * tracksXCoordinate[trackIndex];
					go.transform.position += Vector3.up *1f;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Places the chosen prefab on the lane given by _obstaclePosition. It then puts emptyObstacle
	/// placeholders on the lanes a MEDIUM or NARROW obstacle leaves open and flags them; FULL gets
	/// no placeholder.
	/// </summary>
	private void SpawnObstacle(){
		
		// Clears lane flags left from the previous obstacle.
		_freeTrackCoordinates[0]=false;
		_freeTrackCoordinates[1]=false;
		_freeTrackCoordinates[2]=false;
		
		// Also rolls the type, width and lane fields used below.
		GameObject obstacle=ChooseObstacle();
		GameObject emptySpace;

		//Spawn the main obstacle
		GameObject go=GameObjectPool.SpawnObject(obstacle);
		go.transform.position = Vector3.forward * _obstacleSpawnPosition;
		
		switch(_obstaclePosition){
			
		case ObstaclePosition.LEFT:
			go.transform.position += Vector3.right * tracksXCoordinate[0];
			break;
		case ObstaclePosition.MIDDLE:
			go.transform.position += Vector3.right * tracksXCoordinate[1];
			break;
		case ObstaclePosition.RIGHT:
			go.transform.position += Vector3.right * tracksXCoordinate[2];
			break;
			
		}
		

		//Spawn empty obstacles
		if(_obstacleWidth == ObstacleWidth.MEDIUM){
			
			emptySpace=GameObjectPool.SpawnObject(emptyObstacle);
			emptySpace.transform.position = Vector3.forward * _obstacleSpawnPosition;
			
			// MEDIUM LEFT is placed at lane 0 and leaves lane 2 open; MEDIUM in the middle is
			// placed at lane 1 and leaves lane 0 open.
			if(_obstaclePosition == ObstaclePosition.LEFT){
				emptySpace.transform.position += Vector3.right * tracksXCoordinate[2];
				_freeTrackCoordinates[2]=true;
			}
			else{
				emptySpace.transform.position += Vector3.right * tracksXCoordinate[0];
				_freeTrackCoordinates[0]=true;
			}
			
		}
		else if(_obstacleWidth == ObstacleWidth.NARROW){
			
			GameObject emptySpace1=GameObjectPool.SpawnObject(emptyObstacle);
			GameObject emptySpace2=GameObjectPool.SpawnObject(emptyObstacle);
			
			emptySpace1.transform.position = Vector3.forward * _obstacleSpawnPosition;
			emptySpace2.transform.position = Vector3.forward * _obstacleSpawnPosition;
			
			switch(_obstaclePosition){
				
			case ObstaclePosition.LEFT:
				emptySpace1.transform.position += Vector3.right * tracksXCoordinate[1];
				emptySpace2.transform.position += Vector3.right * tracksXCoordinate[2];
				_freeTrackCoordinates[1]=true;
				_freeTrackCoordinates[2]=true;
				break;
			case ObstaclePosition.MIDDLE:
				emptySpace1.transform.position += Vector3.right * tracksXCoordinate[0];
				emptySpace2.transform.position += Vector3.right * tracksXCoordinate[2];
				_freeTrackCoordinates[0]=true;
				_freeTrackCoordinates[2]=true;
				break;
			case ObstaclePosition.RIGHT:
				emptySpace1.transform.position += Vector3.right * tracksXCoordinate[0];
				emptySpace2.transform.position += Vector3.right * tracksXCoordinate[1];
				_freeTrackCoordinates[0]=true;
				_freeTrackCoordinates[1]=true;
				break;
				
			}
			
		}
	}
	
	/// <summary>
	/// Rolls new values, then picks a random prefab from the current environment's array for that
	/// type and width. MEDIUM uses the left array only for LEFT and the right array otherwise. The
	/// selected array must hold at least one prefab.
	/// </summary>
	private GameObject ChooseObstacle(){
		
		GameObject go=null;

		RandomizeObstacleValues();

		if(_obstacleType==ObstacleType.LOW){
			
			switch (_obstacleWidth){
				
			case ObstacleWidth.FULL:
				go=environments[_currentEnvironmentIndex].lowFullObstacles[Random.Range(0,environments[_currentEnvironmentIndex].lowFullObstacles.Length)];
				break;
			case ObstacleWidth.NARROW:
				go=environments[_currentEnvironmentIndex].lowNarrowObstacles[Random.Range(0,environments[_currentEnvironmentIndex].lowNarrowObstacles.Length)];
				break;
			case ObstacleWidth.MEDIUM:
				if(_obstaclePosition==ObstaclePosition.LEFT){
					go=environments[_currentEnvironmentIndex].lowMediumLeftObstacles[Random.Range(0,environments[_currentEnvironmentIndex].lowMediumLeftObstacles.Length)];
				}
				else{
					go=environments[_currentEnvironmentIndex].lowMediumRightObstacles[Random.Range(0,environments[_currentEnvironmentIndex].lowMediumRightObstacles.Length)];
				}
				break;
			}

		}
		else if(_obstacleType==ObstacleType.HIGH){

			switch (_obstacleWidth){
				
			case ObstacleWidth.FULL:
				go=environments[_currentEnvironmentIndex].highFullObstacles[Random.Range(0,environments[_currentEnvironmentIndex].highFullObstacles.Length)];
				break;
			case ObstacleWidth.NARROW:
				go=environments[_currentEnvironmentIndex].highNarrowObstacles[Random.Range(0,environments[_currentEnvironmentIndex].highNarrowObstacles.Length)];
				break;
			case ObstacleWidth.MEDIUM:
				if(_obstaclePosition==ObstaclePosition.LEFT){
					go=environments[_currentEnvironmentIndex].highMediumLeftObstacles[Random.Range(0,environments[_currentEnvironmentIndex].highMediumLeftObstacles.Length)];
				}
				else{
					go=environments[_currentEnvironmentIndex].highMediumRightObstacles[Random.Range(0,environments[_currentEnvironmentIndex].highMediumRightObstacles.Length)];
				}
				break;
			}

		}
		else if(_obstacleType==ObstacleType.BURNABLE){

			switch (_obstacleWidth){
				
			case ObstacleWidth.FULL:
				go=environments[_currentEnvironmentIndex].burnableFullObstacles[Random.Range(0,environments[_currentEnvironmentIndex].burnableFullObstacles.Length)];
				break;
			case ObstacleWidth.NARROW:
				go=environments[_currentEnvironmentIndex].burnableNarrowObstacles[Random.Range(0,environments[_currentEnvironmentIndex].burnableNarrowObstacles.Length)];
				break;
			case ObstacleWidth.MEDIUM:
				if(_obstaclePosition==ObstaclePosition.LEFT){
					go=environments[_currentEnvironmentIndex].burnableMediumLeftObstacles[Random.Range(0,environments[_currentEnvironmentIndex].burnableMediumLeftObstacles.Length)];
				}
				else{
					go=environments[_currentEnvironmentIndex].burnableMediumRightObstacles[Random.Range(0,environments[_currentEnvironmentIndex].burnableMediumRightObstacles.Length)];
				}
				break;
			}
		}
		return go;
	}

	/// <summary>
	/// Type comes from the current environment's low and high percents, width from this director's
	/// per-type thresholds, and lane from width. With Low 40 and High 40, rolls 0-39 give LOW,
	/// 40-79 HIGH and 80-99 the burnable branch.
	/// </summary>
	public void RandomizeObstacleValues(){

		//Randomize obstacle type
		int randType = Random.Range(0,100);
		int randWidth = Random.Range(0,100);
		int randPosition = Random.Range(0,100);

		if(randType < environments[_currentEnvironmentIndex].probability_obstacleType_Low){
			_obstacleType=ObstacleType.LOW;
			
			if(randWidth < probability_Width_LowFull){
				_obstacleWidth=ObstacleWidth.FULL;
			}
			else if(randWidth < probability_Width_LowFull + probability_Width_LowNarrow){
				_obstacleWidth=ObstacleWidth.NARROW;
			}
			else{
				_obstacleWidth=ObstacleWidth.MEDIUM;
			}

		}
		else if(randType < environments[_currentEnvironmentIndex].probability_obstacleType_Low + environments[_currentEnvironmentIndex].probability_obstacleType_High){
			_obstacleType=ObstacleType.HIGH;
			
			if(randWidth < probability_Width_HighFull){
				_obstacleWidth=ObstacleWidth.FULL;
			}
			else if(randWidth < probability_Width_HighFull + probability_Width_HighNarrow){
				_obstacleWidth=ObstacleWidth.NARROW;
			}
			else {
				_obstacleWidth=ObstacleWidth.MEDIUM;
			}
		}
		else{

			//obstaculo com fator burn, no máximo um a cada 'burnableObstacleSegmentSpace' segmentos.
			if(_segmentCount > _lastBurnableSegment + burnableObstacleSegmentSpace){
				// Reached only once _segmentCount passes the gap: with the last burnable at 10 and
				// a space of 5, segment 16 is the first allowed.
				_obstacleType=ObstacleType.BURNABLE;
				_lastBurnableSegment = _segmentCount;
			}
			else if(Random.Range(0,100)<50){
				_obstacleType=ObstacleType.LOW;
			}else{
				_obstacleType=ObstacleType.HIGH;
			}

			// Burnable width thresholds apply even when the roll fell back to LOW or HIGH.
			if(randWidth < probability_Width_BurnableFull){
				_obstacleWidth=ObstacleWidth.FULL;
			}
			else if(randWidth < probability_Width_BurnableFull + probability_Width_BurnableNarrow){
				_obstacleWidth=ObstacleWidth.NARROW;
			}
			else {
				_obstacleWidth=ObstacleWidth.MEDIUM;
			}
		}
		
		// FULL is always centred. MEDIUM is LEFT or MIDDLE 50/50 and never RIGHT, since
		// ChooseObstacle treats every non-LEFT MEDIUM as its right variant. NARROW uses cumulative
		// left and right percents, with MIDDLE taking the rest.
		switch(_obstacleWidth){
			
		case ObstacleWidth.FULL:
			_obstaclePosition=ObstaclePosition.MIDDLE;
			break;
		case ObstacleWidth.MEDIUM:
			if(randPosition < 50){
				_obstaclePosition=ObstaclePosition.LEFT;
			}
			else{
				_obstaclePosition=ObstaclePosition.MIDDLE;
			}
			break;
		case ObstacleWidth.NARROW:
			if(randPosition < probability_Position_NarrowLeft){
				_obstaclePosition=ObstaclePosition.LEFT;
			}
			else if(randPosition < probability_Position_NarrowLeft + probability_Position_NarrowRight){
				_obstaclePosition=ObstaclePosition.RIGHT;
			}
			else{
				_obstaclePosition=ObstaclePosition.MIDDLE;
			}
			break;
		default:
			_obstaclePosition=ObstaclePosition.MIDDLE;
			break;
			
		}

	}

	/// <summary>
	/// Uniform alternative in which type, width and lane are independent one-in-three picks, with
	/// no burnable spacing and no environment weights.
	/// </summary>
	public void RandomizeObstacleValuesSimple()
	{
		switch(Random.Range(0,3))
		{
			
		case 0:
			_obstacleType=ObstacleType.LOW;
			break;
		case 1:
			_obstacleType=ObstacleType.HIGH;
			break;
		default:
			_obstacleType=ObstacleType.BURNABLE;
			break;
		}
		
		switch(Random.Range(0,3))
		{
			
		case 0:
			_obstacleWidth=ObstacleWidth.FULL;
			break;
		case 1:
			_obstacleWidth=ObstacleWidth.NARROW;
			break;
		default:
			_obstacleWidth=ObstacleWidth.MEDIUM;
			break;
		}
		
		
		switch(Random.Range(0,3))
		{
			
		case 0:
			_obstaclePosition=ObstaclePosition.LEFT;
			break;
		case 1:
			_obstaclePosition=ObstaclePosition.RIGHT;
			break;
		default:
			_obstaclePosition=ObstaclePosition.MIDDLE;
			break;
			
		}
	}

	
	#endregion
}
