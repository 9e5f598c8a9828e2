// The start: the menu's choice of players (1 to 4) and arena from the arguments, then typed commands until input ends.
using System;

// A first argument that is not a number throws, and no argument means one player.
int players = args.Length > 0 ? int.Parse(args[0]) : 1;
Board board = new Board(players, args.Length > 1 && args[1] == "arena");
board.Run();
Console.WriteLine(board.Show());
string line;
while ((line = Console.ReadLine()) != null)
{
    board.Command(line.Trim());
    Console.WriteLine(board.Show());
}
