/*
 * Draws the game view, map borders, placed buildings, top-bar resources, menu pages, mini map and
 * the end-of-game score screen on top of the base Graphic drawing. Each override calls its base
 * method first and then adds its own layers. Sprite-sheet cells are chosen with setRectangle
 * before each draw, so every draw uses whatever cell was last set on that texture. The score page
 * renders an 800×200 power-history texture once and then relies on the miniMapDone flag to keep
 * reusing it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Diplomatie{
    class GraphicK: Graphic{
	public GraphicK(Game G, Data D): base(G, D){}
	//
	public override void Load(ContentManager content){
	    base.Load(content);
	    addPicture(content, "ground/building");
	    addPicture(content, "other/head");
	}
	/// <summary>
	/// The base view is drawn first, then the placement preview, so the preview sits above the map.
	/// </summary>
	internal override void drawGame(){
	    base.drawGame();
	    drawTempBuilding();
	}
        /// <summary>
        /// Previews the selected building at the cursor cell, only when the selection's X is -2,
        /// the cursor is in the game area and the cell is inside the map; the selection's Y is the
        /// building number.
        /// </summary>
        private void drawTempBuilding(){
	    Vector2 CaseSize = _D.getCaseSize();
	    Point select = _D.getSelect();
	    Rectangle gameArea = _G.getGameArea();					
	    if (select.X == -2 && _G.inGameArea(_G.getUI().getCursor())){
		Point casePos = _D.getCursorCase();
		if (_D.getMap().inBorder(casePos)){
		    int build = select.Y;
		    _D.getCost(_D.getHero(), build);
		    int type = _D.getCursorType();
		    Color color = Color.LightGreen;
		    // Cursor type picks the tint: 2 gives gold, 3 salmon, and any other value light green.
		    if (type == 2) color = Color.Gold;
		    if (type == 3) color = Color.Salmon;					    
		    Vector2 Start = _G.getWindow().getStart();
		    // Even rows are staggered by half a cell; moving the scroll start left by half a cell
		    // shifts the sprite right, matching the even-row shift in drawMap.
		    if (casePos.Y % 2 == 0){
			Start.X = Start.X - CaseSize.X / 2;
		    }
		    // Uses the same offsets as drawDeco: cell origin minus scroll start plus game-area
		    // origin, nudged by an eighth of a cell and raised one full cell. Example with 64×32
		    // cells, cell (3,5), start (0,0), area at (0,0): x = 192 + 8 = 200, y = 160 + 4 - 32 =
		    // 132.
		    Vector2 screenPos = new Vector2(casePos.X * CaseSize.X + CaseSize.X / 8 - Start.X + gameArea.X, casePos.Y * CaseSize.Y + CaseSize.Y / 8 - Start.Y - (CaseSize.Y) + gameArea.Y);		
		    // The building sheet is read as 4 columns by 5 rows, so building n is column n % 4,
		    // row n / 4; for example, 9 gives column 1, row 2.
		    setRectangle(_Picture[0], build % 4, build / 4, 4, 5); 
		    // Scale is zoom × 0.7 × 0.5, a little smaller than the zoom × 0.75 × 0.5 used for
		    // placed buildings.
		    draw(_Picture[0], screenPos, color, _G.getZoom() * 0.7f *  0.5f);
		}
	    }	
	}
        /// <summary>
        /// Prints one statistic times its resource scale and shrinks the font as the number grows:
        /// 0.5 by default, 0.4 above 10000, 0.3 above 100000. Example: raw 600 with scale 200 gives
        /// 120000, drawn at 0.3.
        /// </summary>
        private void drawEndStatistic(Vector2 pos, int player, int type, int ress){
	    int value = _D.getPlayer().getValue(player, ress, type)  * _D.getResourceScale(ress);
	    float lScale = 0.5f;
	    if (value > 10000) lScale = 0.4f;
	    if (value > 100000) lScale = 0.3f;
	    draw("" + value, pos, Color.Black, lScale);
	}
	//
	// manage interface
	//
	protected override void drawInterface(){
	    // Top bar: after the base interface comes the hero's color swatch, then four resource
	    // slots, then the trade and bribe rates.
	    base.drawInterface();
	    int hero = _D.getHero();
	    Color color = getPlayerColor(hero);
	    // draw color
	    setRectangle(_Icon, 2, 2, 8, 8);
	    draw(_Icon, new Vector2(781, 2), color, 0.5f);
	    // draw resources
	    for (int i = 0; i < 4; i++){
		setRectangle(_Icon, i + 1, 0, 8, 8);
		// Slot i starts at x = 10 + 125i (10, 135, 260, 385); the stock is drawn 60 px to the
		// right and the gathered figure 25 px to the right.
		Vector2 pos = new Vector2(10 + 125 * i, 1);
		draw(_Icon, pos, Color.White, 0.6f);
		int amount = _D.getPlayer().getResource(hero, i);
		int gathered = _D.getPlayer().getGathered(hero, i, true);
		draw("" + amount, new Vector2(pos.X + 60, pos.Y), Color.White, 0.5f);  
		// Non-negative gathered amounts get an explicit plus sign and black text; negative ones
		// already carry their minus sign and are drawn in red.
		if (gathered >= 0) draw("+" + gathered, new Vector2(pos.X + 25, pos.Y + 3), Color.Black, 0.35f);     
		else draw("" + gathered, new Vector2(pos.X + 25, pos.Y + 3), Color.Red, 0.35f );     
	    }
	    // draw trade rate
	    int v = _D.getPlayer().getTradeRate(hero);
	    // Both rates are shown as "label : v -> 1", with labels from text entries 86 and 87.
	    string msg = _G.getText().getText(86);
	    draw(msg + " : " + v + " -> 1", new Vector2(500, 0), Color.White, 0.5f);  
	    // draw bribe rate
	    v = _D.getPlayer().getBribeRate(_D.getHero());
	    msg = _G.getText().getText(87);
	    draw(msg + " : " + v + " -> 1", new Vector2(650, 0), Color.White, 0.5f);  
	}
	//
	// manage drawing of mini map
	//
	public override void drawMiniMap(Vector2 startPos, int miniSize){
	    // Draws on top of the base mini map, and only while a menu is open. Every cell whose
	    // decoration is 4 gets a black square with the owner's color over it.
	    base.drawMiniMap(startPos, miniSize);
	    Point size = _D.getMap().getSize();
	    // Cell size comes from the map width alone; for example, 200 px across a 50-wide map gives
	    // 4 px, and the marker scale is that divided by 16.
	    float caseSize = (float)miniSize / (float)size.X;
	    float cursorScale = caseSize / 16.0f;
	    setRectangle(_Pixel);
	    if (_G.getMenu().inMenu()){
		for (int i = 0; i < size.X; i++){
		    for (int j = 0; j < size.Y; j++){
			Point casePos = new Point(i, j);
			int deco = _D.getMap().getDeco(casePos);
			int owner = _D.getMap().getOwner(casePos);
			if (deco == 4){
			    casePos = new Point(i, j);
			    // The black square starts half a cell up and to the left and is drawn at double
			    // scale, so it forms a dark outline around the colored marker drawn next at the
			    // cell's own position.
			    Vector2 screenPos = new Vector2(startPos.X + (i - 0.5f) * caseSize, startPos.Y + (j - 0.5f)  * caseSize);
			    draw(_Pixel, screenPos, Color.Black, cursorScale * 2);

			    screenPos = new Vector2(startPos.X  + i * caseSize, startPos.Y + j * caseSize);;
			    Color color = getPlayerColor(owner);
			    draw(_Pixel, screenPos, color, cursorScale);
			}
		    }
		}
	    }
	}
	//
	// manage drawing of the map
	//
        internal override void drawMap(){
	    // Walks only the visible cell range reported by the window, row by row, and for each cell
	    // inside the map draws its borders and then its decoration.
	    base.drawMap();
	    Map map = _D.getMap();
	    Vector2 CaseSize = _D.getCaseSize();
	    Rectangle gameArea = _G.getGameArea();
	    Point startCase = _G.getWindow().getStartCase();
	    Point endCase = _G.getWindow().getEndCase();
	    Vector2 Start = _G.getWindow().getStart();
	    Vector2 screenPos = new Vector2();
	    Point casePos;
	    for (int j = startCase.Y; j < endCase.Y; j++){
		for (int i = startCase.X; i < endCase.X; i++){
		    casePos = new Point(i, j);
		    if (_D.getMap().inBorder(casePos)){
			Vector2 lShift = new Vector2();
			// Even rows shift right by half a cell, giving the staggered layout that
			// drawTempBuilding also follows.
			if (j % 2 == 0){ 
			    lShift = new Vector2(CaseSize.X / 2 , 0);
			}
			screenPos = new Vector2(gameArea.X + i * CaseSize.X - Start.X + lShift.X, gameArea.Y + j * CaseSize.Y - Start.Y);
			if (map.inBorder(casePos)){
			    setRectangle(_Ground[0]);
			    // Borders are drawn before the decoration, so the building sprite lands on top of
			    // them.
			    drawBorder(screenPos, casePos);
			    drawDeco(screenPos, casePos);
			}
		    }
		}
	    }
	}
	/// <summary>
	/// For each direction with a neighbor (a neighbor X of -1 is skipped), draws the kingdom edge
	/// and the building-range edge on that side using _Border[dir].
	/// </summary>
	private void drawBorder(Vector2 screenPos, Point pos){
	    for (int dir = 0; dir < _D.getMap().getDirNb(); dir++){
		Point neighbor = _D.getMap().getNeighbor(pos, dir);
		if (neighbor.X != -1){
		    drawKingdomBorder(screenPos, pos, dir, neighbor);
		    drawBuildingBorder(screenPos, pos, dir, neighbor);
		}
	    }
	}
	/// <summary>
	/// Draws an edge only where an owned cell meets a cell with a different owner, including
	/// unowned (-1) neighbors, tinted by the treaty between the two owners. Dialog 19 is set only
	/// when the neighbor is owned too.
	/// </summary>
	private void drawKingdomBorder(Vector2 screenPos, Point pos, int dir, Point neighbor){
	    Map map = _D.getMap();
	    int owner = map.getOwner(pos);
	    if (owner != -1){
		int owner2 = map.getOwner(neighbor);
		if (owner != owner2){
		    Color lightcolor = Color.White;
		    int treaty = _D.getPlayer().getTreaty(owner, owner2); 
		    lightcolor =  getTreatyColor(treaty);
		    draw(_Border[dir], screenPos, lightcolor, _G.getZoom());
		    if (owner2 != -1) _G.getText().setDialog(19);
		}
	    }
	}
	/// <summary>
	/// For cursor type 1 or 2, outlines a ring around the cursor cell sized by the selected
	/// building. An edge is drawn where a cell at distance coef + 1 touches a neighbor at distance
	/// coef.
	/// </summary>
	private void drawBuildingBorder(Vector2 screenPos, Point pos, int dir, Point neighbor){
	    int cursorType = _D.getCursorType();
	    Point casePos = _D.getCursorCase();
	    if (cursorType == 1 || cursorType == 2){
		int build = _D.getMap().getDeco(casePos);
		build = _D.getSelect().Y;
		int coef = 0;
		switch (build){
		case 5: 
		case 9:
		case 13: coef = 1; break;}
		// Buildings 5, 9 and 13 get coef 1, multiples of 4 get build / 4 + 1, and all others 0.
		// For example, building 8 rings the edge between distances 4 and 3, while building 7 rings
		// the cursor cell itself.
		if (build % 4 == 0) coef = build / 4 + 1;
		if (_D.getMap().getDistance(pos, casePos) == coef + 1 && _D.getMap().getDistance(neighbor, casePos) == coef){
		    draw(_Border[dir], screenPos, Color.Black, _G.getZoom());
		}
	    }
	}
	/// <summary>
	/// A decoration of -1 means nothing is drawn; otherwise its number picks the cell in the 4×5
	/// building sheet.
	/// </summary>
	private void drawDeco(Vector2 screenPos, Point pos){
	    Vector2 size = _D.getCaseSize();	    
	    int deco = _D.getMap().getDeco(pos);
	    if (deco != -1){
		Vector2 lPos = new Vector2(screenPos.X + size.X / 8, screenPos.Y + size.Y / 8 - size.Y);
		setRectangle(_Picture[0], deco % 4, deco / 4, 4, 5);		
		draw(_Picture[0], lPos, Color.White, _G.getZoom() * 0.75f *  0.5f);
	    }
	}
	/// <summary>
	/// Shows the four resource prices of a treaty with another owner, in red where the hero holds
	/// less. On page 13 the menu button chooses the treaty and 0 shows no prices; on any other page
	/// treaty 2 is used. Page 13 also adds the owner's color, the AI level strip and the labels
	/// from texts 88–90.
	/// </summary>
	private void drawPageDiplomacy(int owner){
	    int lBribeRate = _D.getPlayer().getBribeRate(_D.getHero());
	    int treaty = _G.getMenu().getButton() ;
	    Vector2 pos = new Vector2(150, 475);
	    if (_G.getMenu().getPage() == 13) pos = new Vector2(25, 470);
	    else treaty = 2;  
	    if (treaty > 0){
		pos = new Vector2(160, 505);
		if (_G.getMenu().getPage() == 13) pos = new Vector2(260, 505);
		for (int i = 0; i < 4; i++){ 
		    // The price table is indexed by treaty - 1, so treaty 1 reads row 0.
		    int v = _D.getPlayer().getTreatyPrice(owner, treaty - 1, i);
		    Color lColor = Color.Black;
		    if (_D.getPlayer().getResource(_D.getHero(), i) < v) lColor = Color.Red;  
		    setRectangle(_Icon, i + 1, 0, 8, 8);
		    draw(_Icon, new Vector2(pos.X, pos.Y + 25 * i), Color.White, 0.75f);
		    draw("" + v, new Vector2(pos.X + 40, pos.Y + 25 * i) , lColor, 0.5f);
		}
	    }
	    int val = _D.getPlayer().getValue(owner);
	    if (_G.getMenu().getPage() == 13){
		Color color = getPlayerColor(owner);
		setRectangle(_Pixel);
		draw(_Pixel, new Vector2(175, 500), color, 4.0f);
		// Level L selects column 3L of the 9-column, 1-row AI strip; for example, level 2 gives
		// column 6.
		int lAILevel = _D.getAILevel() * 3;
		setRectangle(_AI, lAILevel, 0, 9, 1);
		draw(_AI, new Vector2(175, 492), Color.White, 0.6f);
		for (int i = 0; i < 3; i++){
		    pos = new Vector2(25, 500 + 35 * i);
		    string msg = _G.getText().getText(88 + i);
		    draw(msg, new Vector2(pos.X + 5, pos.Y), Color.Black, 0.5f);
		}
	    }
	}
	/// <summary>
	/// Draws buildings 4–19 as a palette, then one info panel. A hovered button shows the building
	/// it maps to; otherwise, when the selection's X is -2, the selected building; otherwise help
	/// for the cell under the cursor.
	/// </summary>
	private void drawPageBuilding(){	
	    for (int i = 4; i < 20; i++){
		setRectangle(_Picture[0], i % 4, i / 4, 4, 5);
		// Multiples of 4 use a smaller scale and a different offset. Example: i = 8 lands at (12,
		// 504) and i = 9 at (39, 487).
		if (i % 4 == 0) draw(_Picture[0], new Vector2(12 + 31 * (i % 4), 473 + 31 * (i / 4 - 1)), Color.White, 0.2f);
		else draw(_Picture[0], new Vector2(8 + 31 * (i % 4), 487  + 31 * (i / 4 - 2)), Color.White, 0.35f);
	    }
	    int button = _G.getMenu().getButton();
	    Point selection = _D.getSelect();
	    int build = -1; 
	    // Button b maps to building b + 3 (button 2 → building 5). Buttons 4, 8, 12, 15, 16 and
	    // values of 0 or below fall through to the other branches.
	    if (button > 0 && button != 4  &&  button != 8 && button != 12  && button != 16 && button != 15){
		drawInfoBuilding(button - 1 + 4);	
	    }
	    else if (selection.X == -2){
		drawInfoBuilding(selection.Y);			
	    }
	    else{
		Point casePos = _D.getCursorCase();
		if (_D.getMap().inBorder(casePos)){
		    int owner = _D.getMap().getOwner(casePos);
		    build = _D.getMap().getDeco(casePos);
		    drawHelp(build, casePos);
		}
	    }
	}
        /// <summary>
        /// Decorations 5, 9 and 13 show the nearby-resource count. Any other cell shows treaty
        /// prices if another player owns it, or the hero's trades if the hero owns it. Unowned
        /// cells show nothing.
        /// </summary>
        private void drawHelp(int build, Point casePos){
	    int owner = _D.getMap().getOwner(casePos);
	    switch (build){
	    case 5: 
	    case 9: 
	    case 13: 
		drawResourceDetail(build, casePos);
		break;
	    default:
		if (owner != -1){
		    if (owner != _D.getHero()) drawPageDiplomacy(owner);
		    else if (owner == _D.getHero()) drawPageTrade(build, owner);
		}
		break;
	    }
	}
	/// <summary>
	/// Lists three trades, each drawn as "res × rate -&gt; res" between the icons of resources i
	/// and i + 1. Example: rate 3 and res 2 give "6-&gt;2".
	/// </summary>
	private void drawPageTrade(int build, int owner){
	    if (owner != -1){
		int lTradeRate = _D.getPlayer().getTradeRate(owner);
		Vector2 pos = new Vector2(150, 475);
		if (_G.getMenu().getPage() == 12) 
		    pos = new Vector2(25, 470);
		for (int i = 0; i < 3; i++){
		    int res = _D.getPlayer().getTrade(owner, i);
		    int order = _D.getSizeOrder(res);
		    // The size order shifts and shrinks the text so longer numbers fit; order 1 moves it 5
		    // px left and 1 px down at scale 0.46.
		    draw("" + res * lTradeRate + "->" + res, new Vector2(pos.X + 50 - 5 * order, pos.Y + 30 + i * 35 + order), Color.Black, 0.5f - order * 0.04f); 
		    setRectangle(_Icon, i + 1, 0, 8, 8);		
		    draw(_Icon, new Vector2(pos.X + 2, pos.Y + 30 + 35 * i), Color.White, 0.75f); 
		    setRectangle(_Icon, i + 2, 0, 8, 8);		
		    draw(_Icon, new Vector2(pos.X + 103, pos.Y + 30 + 35 * i), Color.White, 0.75f); 
		}
	    }
	}
	/// <summary>
	/// Decoration number / 4 gives the resource index (5 → 1, 9 → 2, 13 → 3). Shows text 85 with
	/// the count of that resource near the cell, followed by its icon.
	/// </summary>
	private void drawResourceDetail(int build, Point casePos){
	    int ress = build / 4;
	    string msg = _G.getText().getText(85);
	    int lNb = _D.getMap().getNearResource(casePos, ress);
	    draw(msg + "  " + lNb, new Vector2(150, 475), Color.White, 0.5f); 
	    setRectangle(_Icon, ress + 1, 0, 8, 8);		
	    draw(_Icon, new Vector2(220, 475), Color.White, 0.75f); 
	}
        /// <summary>
        /// Each building uses three consecutive texts starting at 16 + 3 × build: a title and two
        /// description lines, so building 5 uses 31–33. The cost is (amount, resource index) and is
        /// shown in red when the hero holds less.
        /// </summary>
        private void drawInfoBuilding(int build){
	    string msg;
	    Point pos = new Point(150, 475);
	    draw(_G.getText().getText(16 + build * 3), new Vector2(pos.X - 10, pos.Y), Color.White, 0.5f); 
	    setRectangle(_Picture[0], build % 4, build / 4, 4, 5);
	    draw(_Picture[0], new Vector2(pos.X + 10, pos.Y + 25), Color.White, 0.5f); 
	    Point cost = _D.getCost(_D.getHero(), build);
	    Color dcolor = Color.Black;
	    if (_D.getPlayer().getResource(_D.getHero(), cost.Y) < cost.X) 
		dcolor = Color.Red;
	    setRectangle(_Icon, cost.Y + 1, 0, 8, 8);		
	    draw(_Icon, new Vector2(pos.X - 5, pos.Y + 95), Color.White, 0.75f); 
	    draw("" + cost.X, new Vector2(pos.X + 20 , pos.Y + 95), dcolor, 0.5f); 
	    for (int i = 1; i < 3; i++){
		msg = _G.getText().getText(16 + build * 3 + i);
		draw(msg, new Vector2(pos.X + 100, pos.Y + 25 * i), Color.White, 0.5f);
	    }
	}
        /// <summary>
        /// Dispatches by menu page after the base page: 2 is help, 9 score, 11 building palette, 12
        /// the hero's trades, and 13 diplomacy for the owner of the selected cell when it has one.
        /// </summary>
        public override void drawPage(){
	    base.drawPage();
	    int page = _G.getMenu().getPage();
	    switch(page){
	    case 2: drawPageHelp(); break;
	    case 9: drawPageScore(); break;
	    default:
		if (page >= 10){
		    if (page == 11) drawPageBuilding();
		    if (page == 12) drawPageTrade(3, _D.getHero());
		    if (page == 13){
			int lOwner = _D.getMap().getOwner(_D.getSelect());
			if (lOwner != -1) drawPageDiplomacy(lOwner);
		    }
		}
		break;
	    }
	}
	/// <summary>
	/// Four panels 140 px apart, each with a title at scale 1 and two lines; texts 76–84 fill the
	/// first three panels and 108–110 the last.
	/// </summary>
	private void drawPageHelp(){
	    Text lText = _G.getText();
	    Vector2 pos = new Vector2(100, 25);
	    setRectangle(_HUD[0], 0, 0, 1, 2);
	    draw(_HUD[0], pos, Color.White, 2.0f);
	    draw(lText.getText(76), new Vector2(pos.X + 125, pos.Y + 5), Color.Black, 1.0f);
	    draw(lText.getText(77), new Vector2(pos.X + 25, pos.Y + 45), Color.Black, 0.5f);
	    draw(lText.getText(78), new Vector2(pos.X + 25, pos.Y + 65), Color.Black, 0.5f);

	    pos = new Vector2(100, 165);
	    draw(_HUD[0], pos, Color.White, 2.0f);
	    draw(lText.getText(79), new Vector2(pos.X + 125, pos.Y + 5), Color.Black, 1.0f);
	    draw(lText.getText(80), new Vector2(pos.X + 25, pos.Y + 45), Color.Black, 0.5f);
	    draw(lText.getText(81), new Vector2(pos.X + 25, pos.Y + 65), Color.Black, 0.5f);

	    pos = new Vector2(100, 305);
	    draw(_HUD[0], pos, Color.White, 2.0f);
	    draw(lText.getText(82), new Vector2(pos.X + 125, pos.Y + 5), Color.Black, 1.0f);
	    draw(lText.getText(83), new Vector2(pos.X + 25, pos.Y + 45), Color.Black, 0.5f);
	    draw(lText.getText(84), new Vector2(pos.X + 25, pos.Y + 65), Color.Black, 0.5f);
	    
	    pos = new Vector2(100, 445);
	    draw(_HUD[0], pos, Color.White, 2.0f);
	    draw(lText.getText(108), new Vector2(pos.X + 125, pos.Y + 5), Color.Black, 1.0f);
	    draw(lText.getText(109), new Vector2(pos.X + 25, pos.Y + 45), Color.Black, 0.5f);
	    draw(lText.getText(110), new Vector2(pos.X + 25, pos.Y + 65), Color.Black, 0.5f);
	}
	/// <summary>
	/// Draws five background bands, two four-row statistic tables labelled by texts 91–92, then one
	/// column for each of the eight players from getMorePowerfull ranks 0–7, skipping those valued
	/// 0, and finally the power-history image.
	/// </summary>
	private void drawPageScore(){
	    string msg;
	    Vector2 pos = new Vector2();
	    setRectangle(_Back[3]);
	    draw(_Back[3], pos, Color.White, 1.5f);
	    setRectangle(_Back[3], 0, 1, 1, 5);
	    draw(_Back[3], new Vector2(0, 120), Color.LightGray, 1.5f);
	    setRectangle(_Back[3], 0, 2, 1, 5);
	    draw(_Back[3], new Vector2(0, 240), Color.White, 1.5f);
	    setRectangle(_Back[3], 0, 3, 1, 5);
	    draw(_Back[3], new Vector2(0, 360), Color.LightGray, 1.5f);
	    setRectangle(_Back[3], 0, 4, 1, 5);
	    draw(_Back[3], new Vector2(0, 480), Color.LightGray, 1.5f);
	    int lAILevel = _D.getAILevel() * 3;
	    setRectangle(_AI, lAILevel, 0, 9, 1);
	    draw(_AI, new Vector2(10, -10), Color.White, 1); 
	    for (int i = 0; i < 2; i++){
		pos = new Vector2(25, 90 + i * 125);
		msg = _G.getText().getText(91 + i);
		draw(msg, new Vector2(10, pos.Y + 50), Color.Black, 0.6f);
		for (int j = 0; j < 4; j++){
		    Vector2 lPos = new Vector2(pos.X + 50, pos.Y + 35 + j * 25);
		    setRectangle(_Icon, j + 1, 0, 8, 8);
		    draw(_Icon, new Vector2(lPos.X + 10, lPos.Y), Color.White, 1); 
		}
	    }
	    // result title
	    for (int i = 0; i < 8; i++){
		int lNum = _D.getPlayer().getMorePowerfull(i);
		pos = new Vector2(160 + i * 80, 50);
		if (_D.getPlayer().getValue(lNum) > 0){
		    setRectangle(_Pixel);
		    draw(_Pixel, new Vector2(pos.X, pos.Y - 30), getPlayerColor(lNum), 2.0f);
		    int treaty = _D.getPlayer().getTreaty(_D.getHero(), lNum);
		    // The treaty selects icon column 5 + treaty in row 2; treaty 2 draws no icon.
		    setRectangle(_Icon, 5 + treaty, 2, 8, 8);
		    if (treaty != 2) draw(_Icon, new Vector2(pos.X, pos.Y - 30));
		    int lValue = _D.getPlayer().getValue(lNum);
		    draw("" + lValue, new Vector2(pos.X - 20, pos.Y + 25), Color.Black, 0.6f);
		    // Columns are 80 px apart; j picks one of the two tables, 125 px apart, and k picks
		    // the resource row.
		    for (int j = 0; j < 2; j++){
			for (int k = 0; k < 4; k++){
			    Vector2 lPos = new Vector2(pos.X, pos.Y + 80 + k * 25 + j * 125);
			    drawEndStatistic(new Vector2(lPos.X, lPos.Y), lNum, j, k);
			}
		    }
		}
	    }
	    // draw history of power
	    if (!_D.isMiniMapDone()) generateHistory();
	    setRectangle(_MiniMap);
	    draw(_MiniMap, new Vector2(20, 385), Color.White, 0.95f);
	}
        /// <summary>
        /// Builds an 800×200 texture with time along x and share of total power along y; each pixel
        /// takes the color of the player whose band covers it.
        /// </summary>
        void generateHistory(){
	    _MiniMap = new Texture2D(_G.getGraphicDevice(), 800, 200);
	    Map map = _D.getMap();
	    Color[] colors = new Color[800  * 200];
	    for (int i = 0; i < 800; i++){
		for (int j = 0; j < 200; j++){
		    Point casePos = new Point(i, j);
		    colors[i + j * 800] = getHistoryColor(i, j);
		}
	    }
	    _MiniMap.SetData<Color>(colors); 
	    _D.miniMapDone();
	}
        /// <summary>
        /// Maps column to time by dividing by 800 / maxTime (maxTime 400: column 600 → 300). It
        /// then stacks the 26 history values scaled to 200 px, and the last band containing the row
        /// wins. Example: values 50 and 150 give player 0 rows 0–50 and player 1 rows 50–200, so
        /// row 50 goes to player 1. If every value is 0, the scale is infinite, all comparisons
        /// fail and player 0's color is returned.
        /// </summary>
        Color getHistoryColor(int time, int power){
	    int maxTime = (int)_G.getTime();
	    float lScale;
	    if (maxTime == 0) time = 0;
	    else{
		lScale = (800.0f / (float)maxTime);
		time = (int)((float)time / lScale);
	    }
	    int total = 0;
	    for (int i = 0; i < 26; i++){
		total += _D.getPlayer().getHistory(i, time);
	    }
	    float scale = 200.0f / (float)total;
	    total = 0;
	    int owner = 0;
	    for (int i = 0; i < 26; i++){
		int lVal = _D.getPlayer().getHistory(i, time);
		if (power >= (float)(total) * scale && power <= (float)(total + lVal) * scale){
		    owner = i;
		}
		total += lVal;
	    }
	    return getPlayerColor(owner);
	}
    }
}
