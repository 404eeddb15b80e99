/*
 * Keeps the best score and ten codename ranks with kill thresholds, and stores them in PlayerPrefs
 * under "score" and "str". The "str" value holds one '0' or '1' per codename, in array order.
 * Awake fills the array, so load only works after Awake has run.
 */
using UnityEngine;

public class Settings : MonoBehaviour {

	private int highestScore = 0;
	private string str = "0000000000";
	
	public class codename {
		private bool enabled = false;
		private string name = string.Empty;
		private int toKill;
		
		public codename( string name, int toKill ) {
			this.name = name;
			this.toKill = toKill;
		}
		
		public void setEnabled( bool enabled ) {
			this.enabled = enabled;
		}
		
		public bool isEnabled() {
			return enabled;
		}
		
		public string getName() {
			return name;
		}
		
		public int getMinKill() {
			return toKill;
		}
	}
	/// <summary>
	/// Awake fills the slots in ascending threshold order, and the top-down scans below rely on
	/// that order.
	/// </summary>
	public codename[] codenames = new codename[10];

	// Use this for initialization
	void Awake () {
		codenames[0] = new codename( "Rookie", 1 );
		
		codenames[1] = new codename( "Operative", 10 );
		
		codenames[2] = new codename( "Assassin", 20 );
		
		codenames[3] = new codename( "N. 48", 35 );
		
		codenames[4] = new codename( "Shadow", 50 );
		
		codenames[5] = new codename( "Ghost", 60 );
		
		codenames[6] = new codename( "Snake", 75 );
		
		codenames[7] = new codename( "Predator", 100 );
		
		codenames[8] = new codename( "Maroon Beret", 150 );
		
		codenames[9] = new codename( "Legend", 200 );
	}
	
	void Start () {
		
	}
	
	// Return newly unlocked codename, or returns NONE string if no codename is enabled.
	public string saveScore( int newScore )
	{
		string codenameString = "NONE";
		
		if ( newScore > highestScore ) {
			highestScore = newScore;
		}
		
		// Scanning from the top enables only the highest rank reached, leaving the lower ones as
		// they were. Example: 40 kills enables slot 3 (35) and returns its name, while 0 kills
		// enables nothing and returns "NONE".
		for ( int i=codenames.Length-1; i>=0; i-- )
		{
			if ( newScore >= codenames[i].getMinKill() )
			{
				codenames[i].setEnabled( true );
				codenameString = codenames[i].getName();
				break;
			}
		}
		
		save();
		
		return codenameString;
	}
	
	public int getBestScore() {
		return highestScore;
	}
	
	public string getBestCodename() {
		
		string codenameString = "NONE";
		
		// The best codename is the enabled one with the highest index, not necessarily the one
		// most recently unlocked.
		for ( int i=codenames.Length-1; i>=0; i-- )
		{
			if ( codenames[i].isEnabled() ) {
				codenameString = codenames[i].getName();
				break;
			}
		}
		
		return codenameString;
	}
	
	public int getUnlockedCodenamesTotal()
	{
		int total = 0;
		
		for ( int i=0; i<codenames.Length; i++ )
		{
			if ( codenames[i].isEnabled() )
			{
				total ++;
			}
		}
		
		return total;
	}
	
	public void load()
	{
		// Missing keys come back as 0 and an empty string, so on first run every codename stays
		// disabled.
		highestScore = PlayerPrefs.GetInt( "score" );
		str = PlayerPrefs.GetString( "str" );
		
		char[] enables = str.ToCharArray();
		// Each character enables the codename at the same index, so the stored string must be no
		// longer than the array.
		for ( int i=0; i<enables.Length; i++ ) {
			if ( enables[i].Equals('1') ) {
				codenames[i].setEnabled( true );
			}
		}
	}
	
	public void save() 
	{
		// The string is rebuilt from scratch, giving exactly one character per codename.
		str = string.Empty;
		
		for ( int i=0; i<codenames.Length; i++ )
		{
			if ( codenames[i].isEnabled() ) {
				str += "1";
			} else {
				str += "0";
			}
		}
		
		PlayerPrefs.SetInt( "score", highestScore );
		PlayerPrefs.SetString( "str", str );
		PlayerPrefs.Save();
	}
}
