/*
 * Declares an empty UI controller type that has only a parameterless constructor.
 */
using GalneLin;

public class LabStatecontroller : UIControllerBase
{
    public LabStatecontroller() { } 
}
