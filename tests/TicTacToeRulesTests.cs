// The tic-tac-toe rules, on moves as they arrive from the peer (PlacePiece messages), with no link:
// the side that is not the leader waits, so "x" moves first and the two pieces take turns.
using UnityEngine;
using Xunit;

public class TicTacToeRulesTests
{
	static Game Board(params string[] moves)
	{
		BluetoothManager.PickerSeconds = 60f;
		Game g = new Game("TicTacToe");
		g.Wait(0.1f);
		GameObject board = GameObject.Find("TicTacToe");
		foreach (string m in moves) board.SendMessage("PlacePiece", m);
		g.Wait(0.1f);
		BluetoothManager.PickerSeconds = 5f;
		return g;
	}

	[Theory]
	[InlineData("x|3", "o|0", "x|4", "o|1", "x|5")] // a row
	[InlineData("x|2", "o|0", "x|5", "o|1", "x|8")] // a column
	[InlineData("x|2", "o|0", "x|4", "o|1", "x|6")] // a diagonal
	public void Three_x_in_a_line_end_the_game_and_x_wins(params string[] moves)
	{
		Assert.Contains("Your Lose!", Board(moves).Screen());
	}

	[Fact]
	public void Three_o_in_a_line_win_for_o()
	{
		Assert.Contains("Your Win!", Board("x|0", "o|2", "x|1", "o|4", "x|8", "o|6").Screen());
	}

	[Fact]
	public void A_full_board_with_no_line_is_a_draw()
	{
		Assert.Contains("Draw!", Board("x|0", "o|1", "x|2", "o|4", "x|3", "o|5", "x|7", "o|6", "x|8").Screen());
	}

	[Fact]
	public void Moves_out_of_turn_or_onto_a_used_square_change_nothing()
	{
		string screen = Board("o|0", "x|4", "x|5", "o|4").Screen();
		Assert.DoesNotContain("[pieceO]", screen);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen, @"\[pieceX\]"));
		Assert.Contains("Your Turn", screen);
	}
}
