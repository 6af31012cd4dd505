/*
 * Holds one question's statement and four Options slots; the constructor sets an empty statement
 * and a new Options in each slot.
 */
using UnityEngine;

public class QuestionAndOptions : MonoBehaviour
{
    public string QuestionStatement;
    public Options Option1;
    public Options Option2;
    public Options Option3;
    public Options Option4;
    public QuestionAndOptions()
    {
        QuestionStatement = string.Empty;
        Option1 = new Options();
        Option2 = new Options();
        Option3 = new Options();
        Option4 = new Options();
    }
  
   
   
}
