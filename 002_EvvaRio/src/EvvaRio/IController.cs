/*
 * UI_Dialog's override returns true only when it takes the press.
 */
namespace EvvaRio
{
	// ボタンの押下を受け取るコントローラー
	public interface IController
	{
		bool OnButtonPressed(ButtonController iButton);
	}
}
