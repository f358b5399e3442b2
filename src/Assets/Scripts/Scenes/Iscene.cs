interface Iscene
{
    void Load();
    void UnLoad();
    void Begin();
}
