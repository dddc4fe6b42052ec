/*
 * Row type for the SQLite word tables: an integer primary key, the word, its length and a number.
 * The empty subclasses give each language its own table type, and wordlist_no derives from
 * wordlist_se.
 */
using SQLite4Unity3d;

public class wordlist 
{
	public wordlist ()
	{
	}

	[PrimaryKey]
	public int id { get; set; }
	public string theword { get; set; }
	public int thelen { get; set; }

	public int bignumber { get; set; }

	public override string ToString ()
	{
		return string.Format ("[theword: ={0}", theword);
	}

}

public class wordlist_se: wordlist{
	public wordlist_se(){
		
	}
}

public class wordlist_enus: wordlist{
	public wordlist_enus(){
		
	}
}

public class wordlist_nl: wordlist{
	public wordlist_nl(){
		
	}
}

public class wordlist_dk: wordlist{
	public wordlist_dk(){
		
	}
}

public class wordlist_no: wordlist_se{
	public wordlist_no(){
		
	}
}
