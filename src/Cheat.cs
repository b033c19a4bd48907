/*
 * Test panel for seeding saved progress. Delete wipes PlayerPrefs and the build's SQLite file.
 * Start does the same, reconnects, writes stage level, gold, positive pet amounts and the map
 * group from the UI, then loads Init. Skip loads Init and leaves saves as they are.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

using SQLite4Unity3d;

public class Cheat : MonoBehaviour
{
    [SerializeField]
    private Button skipButton;

    [SerializeField]
    private Button startButton;

    [SerializeField]
    private Button deleteDataButton;

    [SerializeField]
    private InputField stageLevelInputField;

    [SerializeField]
    private InputField goldInputField;

    [SerializeField]
    private InputField[] petInputFields;

    [SerializeField]
    private Toggle[] mapToggles;

    // Start is called before the first frame update
    void Start()
    {
        deleteDataButton.onClick.AddListener(() =>
        {
            PlayerPrefs.DeleteAll();
            
            // Debug builds keep their data in editor-database.db and release builds in
            // database.db, and the Start handler below picks the file the same way.
            if(Debug.isDebugBuild)
            {
                SQLiteService.Delete("editor-database.db");
            }
            else
            {
                SQLiteService.Delete("database.db");
            }
        });

        skipButton.onClick.AddListener(() =>
        {
            SceneManager.LoadScene("Init");
        });

        startButton.onClick.AddListener(() =>
        {
            PlayerPrefs.DeleteAll();

            // The writes below need this connection, so it is opened only after the old file is
            // deleted.
            if (Debug.isDebugBuild)
            {
                SQLiteService.Delete("editor-database.db");
                Project.DataModel.Database.Connect("editor-database.db");
            }
            else
            {
                SQLiteService.Delete("database.db");
                Project.DataModel.Database.Connect("database.db");
            }

            // int.Parse throws on blank or non-numeric text, which ends the handler before Init
            // loads.
            Project.DataModel.Database.SetStageLevel(int.Parse(stageLevelInputField.text));
            Project.DataModel.Database.SetGold(int.Parse(goldInputField.text));

            for(int i = 0; i < petInputFields.Length; ++i)
            {
                int amount = int.Parse(petInputFields[i].text);

                // A field holding 0 or less adds nothing; otherwise field i records that amount
                // for pet index i.
                if (amount > 0)
                {
                    Project.DataModel.Database.AddPurchasePet(i, amount);
                }
            }

            // Only the first toggle is read: on stores 0, off stores 1.
            PlayerPrefs.SetInt("test_map_group", mapToggles[0].isOn ? 0 : 1);

            SceneManager.LoadScene("Init");
        });
    }
}
