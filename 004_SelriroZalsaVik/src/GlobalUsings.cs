global using UiBr = Selriro.MileVex.UiBr;
global using UiBrDc = Selriro.MileVex.UiBrDc;
