namespace AlneRia.Core
{
	/// The base of the symbols. A symbol draws only the kind of shape it is made for.
	public abstract class HSymbol
	{
		/// Draws the feature through the renderer, where its shape is of the kind this symbol draws.
		public void Draw(HFeature feature, HRenderer renderer)
		{
			DrawCore(feature, renderer);
		}
		protected abstract void DrawCore(HFeature feature, HRenderer renderer);
	}
}
