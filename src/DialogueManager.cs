using System.Collections.Generic;
using UnityEngine;

public class DialogueManager
{
    public enum DialogueType
    {
        ID
    }

    public class Dialogue
    {
        public int ID;
        public string content;
    }

    private static DialogueManager instance;
    private Dictionary<int, Dialogue> dialogues = new Dictionary<int, Dialogue>();

    public static DialogueManager GetInstance()
    {
        if (instance == null)
        {
            instance = new DialogueManager();
            // Resources/Dialogue.txt: a row a line, ID and content split by a tab.
            foreach (string line in Resources.Load<TextAsset>("Dialogue").text.Split('\n'))
            {
                string[] cells = line.Trim().Split('\t');
                if (cells.Length == 2)
                {
                    Dialogue dialogue = new Dialogue { ID = int.Parse(cells[0]), content = cells[1] };
                    instance.dialogues[dialogue.ID] = dialogue;
                }
            }
        }
        return instance;
    }

    public Dialogue getDialogue(int key, DialogueType type)
    {
        return dialogues[key];
    }
}
