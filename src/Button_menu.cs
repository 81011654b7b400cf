/// <summary>
/// Holds a menu button's name, label, type and on/off state. SetIsOn relabels only permanent
/// buttons, using Text_origine, or Name when that is empty. With Name "Sound", switching on gives
/// "Sound Off" and switching off gives "Sound On". Text_origine must be non-null first, since
/// Equals is called on it.
/// </summary>
public class Button_menu {
	public string Name {get; set;}
	public string Text {get; set;}
	public bool IsOn {get; set;}
	public int Type {get; set;}
	public bool Actif {get; set;}
	public string Text_origine {get; set;}

	public const int type_action_permanente = 1;
	public const int type_action_temporaire = 2;
	public const int type_action_menu = 3;

	public void SetText(string text) {
		Text = text;
	}

	public void SetActif(bool act) {
		Actif = act;
	}

	public bool IsActif() {
		return Actif;
	}

	public void SetIsOn(bool ison) {
		IsOn = ison;
		if (Type == type_action_permanente) {
			if (IsOn) {
				string sc = "";
				if (Text_origine.Equals("")) {
					sc = Name;
				} else {
					sc = Text_origine;
				}
				sc += " Off";
				SetText(sc);
			} else {
				string sc = "";
				if (Text_origine.Equals("")) {
					sc = Name;
				} else {
					sc = Text_origine;
				}
				sc += " On";
				SetText(sc);
			}
		}
	}
}
