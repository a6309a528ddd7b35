/// <summary>
/// How a site designer import treats the settings items: UpdateExisting only updates the
/// elements already placed, CreateMissing also places
/// the items that have no element yet; SingleItem is what the form passes when it imports the one
/// item chosen in it.
/// </summary>
internal enum ImportMode
{
    UpdateExisting,
    CreateMissing,
    SingleItem,
}
