// The Cheat scene as the editor lays it out: the test panel with its fields, map toggles and buttons.
using UnityEngine;
using UnityEngine.UI;
using B = Player.Build;

namespace Player
{
    /// <summary>
    /// Builds the Cheat scene in code: a camera, an event system and a canvas with one panel, whose
    /// Cheat component gets its buttons, fields and toggles by field name.
    /// </summary>
    static class CheatScene
    {
        public static void Build()
        {
            B.MainCamera();
            B.Add<UnityEngine.EventSystems.EventSystem>("EventSystem");
            var canvas = B.Canvas();
            var panel = B.Obj("CheatPanel", canvas.transform);
            var cheat = B.Add<Cheat>(panel);
            B.Set(cheat, "skipButton", B.Button("SkipButton", panel.transform));
            B.Set(cheat, "startButton", B.Button("StartButton", panel.transform));
            B.Set(cheat, "deleteDataButton", B.Button("DeleteDataButton", panel.transform));
            B.Set(cheat, "stageLevelInputField", Field("StageLevelInputField", panel.transform, "1"));
            B.Set(cheat, "goldInputField", Field("GoldInputField", panel.transform, "0"));
            // There is one input field per PetLabel name, so the array follows the enum. Each
            // field is named Pet0InputField, Pet1InputField and so on by index, and each starts at
            // "0".
            var pets = new InputField[System.Enum.GetNames(typeof(Project.Model.PetLabel)).Length];
            for (int i = 0; i < pets.Length; i++)
                pets[i] = Field("Pet" + i + "InputField", panel.transform, "0");
            B.Set(cheat, "petInputFields", pets);
            var maps = new Toggle[2];
            for (int i = 0; i < maps.Length; i++)
            {
                maps[i] = B.Toggle("MapToggle" + i, panel.transform);
                // Only toggle 0 starts on, so exactly one of the two map toggles is selected when
                // the scene opens.
                maps[i].isOn = i == 0;
            }
            B.Set(cheat, "mapToggles", maps);
        }

        /// <summary>
        /// Each field is a named child that holds an Image and an InputField, with starting text
        /// such as "1" for the stage level or "0" for gold.
        /// </summary>
        static InputField Field(string name, Transform parent, string text)
        {
            var go = B.Obj(name, parent);
            B.Add<Image>(go);
            var field = B.Add<InputField>(go);
            field.text = text;
            return field;
        }
    }
}
