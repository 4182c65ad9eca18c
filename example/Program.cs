// The example host: plays the Unity player's part. It builds the named scene (BookScene by default) and then
// reads commands from standard input, one a line, until the input ends.
using System;

Host.Start(args.Length > 0 ? args[0] : "BookScene");
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        Host.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
}
