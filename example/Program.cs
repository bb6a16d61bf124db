using System;
using UnityEngine;

// The start: dotnet run --project example -- SEX POINTS, then one frame a line of standard input.
if ( args.Length != 2 || !int.TryParse( args[0], out int sex ) || !int.TryParse( args[1], out int points ) )
{
	Console.Error.WriteLine( "usage: dotnet run --project example -- SEX POINTS  (SEX 1 for the female rows, POINTS the hormone balance)" );
	return 2;
}

HormonesScene scene = HormonesScene.Start( sex, points );
Console.Write( scene.Screen() );
string line;

while ( !Application.quitRequested && ( line = Console.ReadLine() ) != null )
{
	string input = line.Trim();
	Console.WriteLine( "> " + input );
	string refused = scene.Frame( input );

	if ( refused != null )
		Console.WriteLine( refused );

	Console.Write( scene.Screen() );
}

if ( Application.quitRequested )
	Console.WriteLine( "the game quits" );

return 0;
