// The start of Solrotro: runs the opening, then reads one command a line and prints the screen after each.
using System;

public static class Program
{
    public static void Main()
    {
        GameScene theScene = new GameScene();
        theScene.RunUntilQuiet();
        Console.Write(theScene.Screen() + "> ");
        string theLine;
        while (!theScene.isQuit && (theLine = Console.ReadLine()) != null)
        {
            string theReply = theScene.Command(theLine);
            Console.Write((theReply == "" ? "" : theReply + "\n") + theScene.Screen() + (theScene.isQuit ? "" : "> "));
        }
        Console.WriteLine(theScene.isQuit ? "The game has quit." : "");
    }
}
