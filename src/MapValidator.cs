/// <summary>
/// Base for map checks; subclasses receive constructor integers in parameters.
/// </summary>
public abstract class MapValidator {
	protected int[] parameters;

	public abstract bool Validate(MapModel mapModel, int parameter = -1);

	protected MapValidator(params int[] parameters) {
		this.parameters = parameters;
	}
}
