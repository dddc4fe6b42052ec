using UnityEngine;

//This class is to hold the data of a word 
public class WordObject  {
 
	public GameObject gameObj ;
	public char theChar;
	public Vector3 org, des;

	/// <summary>
	/// Set to -1 by the constructor until something assigns it.
	/// </summary>
	public int isOnShelf;



	public WordObject(){
		this.isOnShelf = -1 ;
	}


}
