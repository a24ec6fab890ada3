/*
 * Anything that shows language-table texts; LanguageSelector calls RefreshTexts after each load.
 */
public interface ILanguageObserver
{
	void RefreshTexts();
}
