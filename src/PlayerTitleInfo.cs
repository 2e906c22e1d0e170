public class PlayerTitleInfo
{
    public int ID;
    // How many stages the title unlocks.
    public int Level;
    public string Name;
}
