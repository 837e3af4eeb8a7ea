public interface IRuntimeMessageDisplay {
  //Display message in the console log and/or UI log window
  void DisplayMessage(string message);
}
