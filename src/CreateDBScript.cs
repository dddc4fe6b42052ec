/*
 * Creates a database through DataService at startup, then prints all persons and the results of a
 * filtered query to both the DebugText label and the Unity console.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreateDBScript : MonoBehaviour
{
    public Text DebugText;

    void Start()
    {
        var db = new DataService("tempDatabase.db");
        db.CreateDB();


        var people = db.GetPersons();
        ToConsole(people);


        people = db.GetPersonsNamedRoberto();
        ToConsole("Searching for Roberto ...");
        ToConsole(people);

    }

    void ToConsole(IEnumerable<Person> people)
    {
        foreach (Person person in people)
        {
            ToConsole(person.ToString());
        }

    }

    void ToConsole(String msg)
    {
        // DebugText must be assigned in the Inspector; if it is null this line throws.
        DebugText.text += Environment.NewLine + msg;
        Debug.Log(msg);
    }


}
