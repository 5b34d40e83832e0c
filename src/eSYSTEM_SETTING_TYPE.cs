/// <summary>
/// StakeClass.trainingType: the TrainingData ID of a training camp (TrainingModule.GetTraining_Elementary,
/// _Junior and _Senior read 110000001 to 110000003).
/// </summary>
public enum eSYSTEM_SETTING_TYPE
{
    IceCream = 110000001,
    Stake = 110000002,
    Peri = 110000003,
}
